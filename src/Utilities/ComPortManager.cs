/*
 * Lists serial ports by querying WMI for Win32_SerialPort objects and turning each one into a
 * PortInfo. Any exception while enumerating is swallowed, so the caller gets whatever ports were
 * collected before it, possibly none.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Management;
using GalraBexCommon.Interfaces;

namespace GalraBex.Utilities
{
    public class ComPortManager : IComPortManager
    {
        public IEnumerable<IComPortInfo> GetAvailableComPorts()
        {
            var availablePorts = GetArduinoComPorts();
            var comPorts = new List<PortInfo>();
            foreach (var availablePort in availablePorts)
            {
                // The WMI Description becomes the port's Name and the DeviceID becomes its Port.
                comPorts.Add(new PortInfo(availablePort.Value, availablePort.Key));
            }
            return comPorts;
        }



        private Dictionary<string, string> GetArduinoComPorts()
        {
            var dict = new Dictionary<string, string>();

            var mos = new ManagementObjectSearcher(new ManagementScope(), new SelectQuery("SELECT * FROM Win32_SerialPort"));
            using (mos)
            {
                try
                {
                    foreach (ManagementObject mo in mos.Get())
                    {
                        var description = mo["Description"].ToString();
                        // A null property or a DeviceID already in the dictionary throws, which
                        // the empty catch turns into an early end of the loop.
                        dict.Add(mo["DeviceID"].ToString(), description);
                    }
                }
                catch (Exception) { }
            }
            return dict;
        }
    }
}
