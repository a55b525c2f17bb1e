/*
 * Loads plugin instances that implement a given interface, such as IASDPlugin.
 */
using System.Collections.Generic;

namespace GalraBexCommon.Interfaces
{
    public interface IPluginManager
    {
        IEnumerable<TInterface> LoadPlugins<TInterface>();
    }
}
