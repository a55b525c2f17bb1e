/*
 * Lists the available COM ports, each as an IComPortInfo.
 */
using System.Collections.Generic;

namespace GalraBexCommon.Interfaces
{
    public interface IComPortManager
    {
        IEnumerable<IComPortInfo> GetAvailableComPorts();
    }
}
