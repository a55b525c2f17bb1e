/*
 * Talks to the keyboard over a serial port. OpenPort opens the port and sends "v". The
 * DataReceived handler then routes each incoming chunk: text starting with "V" is stored as
 * firmware, text starting with "ID:" as hardware, and a parsable integer raises KeyPressed when
 * positive or KeyReleased otherwise. Firmware and hardware live in one shared KeyBoardInfo that is
 * republished through the mediator after every change. Disposing the port clears both fields and
 * publishes once more.
 */
using System;
using System.IO.Ports;
using GalraBexCommon.Interfaces;
using GalraBexCommon.Windows;
using GalraBexCommon.Enums;
using GalraBexCommon.Utilities;

namespace GalraBex.Utilities
{
    public class StreamDeckKeyListener
    {
        private SerialPort serialPort;

        /// <summary>
        /// Defaults to 11250 when the constructor gets no argument, and is applied to the port in
        /// OpenPort.
        /// </summary>
        public int BaudRate { get; }

        /// <summary>
        /// Both key events are raised from the serial port's DataReceived callback, which runs on a
        /// worker thread rather than the UI thread.
        /// </summary>
        public event NotifyListener KeyPressed;

        public event NotifyListener KeyReleased;

        /// <summary>
        /// The same instance is mutated and sent to the mediator each time, so subscribers receive
        /// one shared object.
        /// </summary>
        KeyBoardInfo info = new KeyBoardInfo();

        public StreamDeckKeyListener(int baudRate = 11250)
        {
            BaudRate = baudRate;
        }



        public void ClosePort()
        {
            try
            {
                // The field is cleared only when the port was open. Close also disposes the
                // SerialPort, which triggers PortClosed through the Disposed handler.
                if (serialPort != null && serialPort.IsOpen)
                {
                    serialPort.Close();
                    serialPort = null;
                }
            }
            catch (Exception)
            { 
            }
        }

        public void OpenPort(IComPortInfo portInfo)
        {
            try
            {
                // Create a new SerialPort object with default settings.
                serialPort = new SerialPort(portInfo.Port)
                {
                    BaudRate = BaudRate,
                    RtsEnable = true,
                };

                // One handler reads the port and hands the version and hardware-id replies on.
                serialPort.DataReceived += PortDataReceived;
                serialPort.Disposed += PortClosed;

                if (!serialPort.IsOpen)
                {
                    serialPort.Open();
                }
                // The reply is expected to start with "V", which PortDataReceived routes to
                // FirmwareReceived.
                serialPort.Write("v");
            }
            catch(Exception ex)
            {
                // Any failure, such as a port already in use, becomes a warning dialog titled with
                // the exception type. The partly set up port stays in the field.
                KeyboardNotification.Show(ex.GetType().ToString(), ex.Message, MessageType.Warning, MessageButtons.Ok);
            }
        }

        private void PortClosed(object sender, EventArgs e)
        {
            info.Firmware = null;
            info.Hardware = null;
            Mediator<KeyBoardInfo>.Instance.Notify<StreamDeckKeyListener>(info);
        }


        private void NotifyListeners(int info)
        {
            // For example, "3" raises KeyPressed(3), while "0" or "-3" raises KeyReleased.
            if (info > 0)
            {
                KeyPressed?.Invoke(info);
            }
            else
            {
                KeyReleased?.Invoke(info);
            }
        }


        /// <summary>
        /// Handler for Key Presses
        /// </summary>
        /// <param name="sender">Port</param>
        /// <param name="e">Event Args</param>
        private void PortDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // The port comes from the sender, as ClosePort may clear the field meanwhile.
            var data = ((SerialPort)sender).ReadExisting();
            if (data.StartsWith("V"))
            {
                // version was passed
                FirmwareReceived(data);
                return;
            }
            // HardwareReceived checks the "ID:" prefix itself. For such text, int.Parse below
            // throws and the exception is swallowed, so hardware replies raise no key events.
            HardwareReceived(data);
            
            // should be index or empty string
            try
            {
                // int.Parse accepts surrounding whitespace, so "3\r\n" gives 3. A chunk holding
                // two readings, like "3\r\n-3", fails to parse and is dropped.
                var index = int.Parse(data);
                NotifyListeners(index);
            }
            catch (Exception)
            {
                // nothing received
            }
        }

        private void FirmwareReceived(string data)
        {
            if (data.StartsWith("V"))
            {
                // version was passed
                info.Firmware = data.TrimEnd();
                Mediator<KeyBoardInfo>.Instance.Notify<StreamDeckKeyListener>(info);
            }
        }

        private void HardwareReceived(string data)
        {
            if (data.StartsWith("ID:"))
            {
                // hardware id was passed
                info.Hardware = data;
                Mediator<KeyBoardInfo>.Instance.Notify<StreamDeckKeyListener>(info);
            }
        }
    }
}
