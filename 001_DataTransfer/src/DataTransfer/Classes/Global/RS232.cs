/*
 * Serial port settings for the property grid, with the port number defaulting to 1 and the baud
 * rate to 9600. Neither setter checks its value.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using Tools.ComponentModel.Design;

namespace DataTransfer.Classes.Global
{
    [Serializable]
    public class RS232 : ExpandableObject, System.ICloneable
    {
        private int port = 1;
        private int baudRate = 9600;

        public RS232()
        {
        }

        [Description("Číslo sériového komunikačného portu")]
        [DisplayName("Číslo portu")]
        [OrderProperty(110)]
        [Browsable(true)]
        public int Port
        {
            set { this.port = value; }
            get { return this.port; }
        }

        [DisplayName("Komunikačná rýchlosť")]
        [Description("Rýchlosť prenosu údajov (BaudRate)")]
        [OrderProperty(120)]
        [Browsable(true)]
        public int BaudRate
        {
            set { this.baudRate = value; }
            get { return this.baudRate; }
        }

        /// <summary>
        /// Typed wrapper over Clone.
        /// </summary>
        public RS232 Copy()
        {
            return (RS232)Clone();
        }

        #region ICloneable Members

        /// <summary>
        /// Every field is an int, so the memberwise copy is fully independent of the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        #endregion
    }
}
