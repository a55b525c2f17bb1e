/*
 * Describes one serial port without allowing changes after construction. UniqueName joins name and
 * port with an underscore, e.g. "USB Serial" and "COM3" give "USB Serial_COM3".
 */
using GalraBexCommon.Interfaces;

namespace GalraBex.Utilities
{
    public class PortInfo : IComPortInfo
    {
        public PortInfo(string name, string port)
        {
            Name = name;
            Port = port;
            UniqueName = Name + "_" + Port;
        }

        public string Name { get; }
        public string UniqueName { get; }
        public string Port { get; }
    }
}
