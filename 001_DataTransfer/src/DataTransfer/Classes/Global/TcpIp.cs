using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Tools.ComponentModel.Design;

namespace DataTransfer.Classes.Global
{
    [Serializable]
    public class TcpIp : ExpandableObject, System.ICloneable
    {
        private int tcpIpPort = 1;
        private string tcpIpAddress ="127.0.0.1";
        private int timeout = 5000;

        public TcpIp()
        {
        }

        /// <summary>
        /// The setter stores the value as given, with no range check.
        /// </summary>
        [OrderProperty(120)]
        [Description("Číslo portu (1 až 65536).")]
        [Browsable(true)]
        [DisplayName("Port")]
        public int TcpIpPort
        {
            set { this.tcpIpPort = value; }
            get { return this.tcpIpPort; }
        }

        [OrderProperty(110)]
        [Browsable(true)]
        [DisplayName("IP adresa")]
        [Description("IP adresa zariadenia (v bodkovej konvencii).")]
        public string TcpIpAddress
        {
            set { this.tcpIpAddress = value; }
            get { return this.tcpIpAddress; }
        }

        /// <summary>
        /// The value is in milliseconds, so the default of 5000 waits five seconds.
        /// </summary>
        [OrderProperty(130)]
        [Browsable(true)]
        [DisplayName("Timeout (ms)")]
        [Description("Maximálny čas čakania na odpoveď od zariadenia (ms).")]
        public int Timeout
        {
            set { this.timeout = value; }
            get { return this.timeout; }
        }

        public TcpIp Copy()
        {
            return (TcpIp)Clone();
        }

        #region ICloneable Members

        /// <summary>
        /// The fields are ints and an immutable string, so the memberwise copy shares nothing that
        /// can change.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
