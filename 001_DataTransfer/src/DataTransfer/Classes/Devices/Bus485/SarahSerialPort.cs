using System.IO.Ports;

namespace DataTransfer.Classes.Devices.Bus485
{
    /// <summary>
    /// Sériový port zbernice, ktorý sa otvára a zatvára len keď treba.
    /// </summary>
    public class SarahSerialPort : SerialPort
    {
        public SarahSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
        }

        /// <summary>
        /// Otvorí port, ak nie je otvorený.
        /// </summary>
        public void OpenPort()
        {
            if (!IsOpen)
                Open();
        }

        /// <summary>
        /// Zatvorí port, ak je otvorený.
        /// </summary>
        public void ClosePort()
        {
            if (IsOpen)
                Close();
        }
    }
}
