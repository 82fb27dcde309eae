/*
 * Event data for a status text: the message, its severity as a TraceEventType, a time value and an
 * IsDefault flag.
 */
using System;
using System.Diagnostics;

namespace ZENVEREN.Classes.Midelin
{
    public class ShowTextEventArgs : EventArgs
    {
        private bool isDefault;
        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; }
        }

        /// <summary>
        /// Starts as Information; Message starts null and Time starts at 0.
        /// </summary>
        private TraceEventType textType = TraceEventType.Information;
        public TraceEventType TextType
        {
            get { return textType; }
            set { textType = value; }
        }
        private string message;
        public string Message
        {
            get { return message; }
            set { message = value; }
        }
        private int time;
        public int Time
        {
            get { return time; }
            set { time = value; }
        }
    }
}
