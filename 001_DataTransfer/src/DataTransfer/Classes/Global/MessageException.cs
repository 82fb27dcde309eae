using System;
using System.Diagnostics;

namespace DataTransfer.Classes.Global
{
    /// <summary>
    /// Výnimka, ktorá nesie správu pre používateľa a úroveň, s ktorou sa zapíše.
    /// </summary>
    [Serializable]
    public class MessageException : Exception
    {
        TraceEventType eventType;
        bool isMessage;

        public MessageException(string message, TraceEventType eventType, bool isMessage)
            : this(message, eventType, isMessage, null)
        {
        }

        public MessageException(string message, TraceEventType eventType, bool isMessage, Exception innerException)
            : base(message, innerException)
        {
            this.eventType = eventType;
            this.isMessage = isMessage;
        }

        /// <summary>
        /// Úroveň, s ktorou sa výnimka zapíše.
        /// </summary>
        public TraceEventType EventType
        {
            get { return eventType; }
        }

        /// <summary>
        /// True: zapíše sa len text správy, bez výpisu výnimky.
        /// </summary>
        public bool IsMessage
        {
            get { return isMessage; }
        }
    }
}
