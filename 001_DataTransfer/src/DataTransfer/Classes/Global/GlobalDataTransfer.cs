using System;
using System.Diagnostics;
using System.Windows.Forms;
using Tools;

namespace DataTransfer.Classes.Global
{
    /// <summary>
    /// Zápis správ a chýb prenosu dát do trasovania (a na požiadanie aj používateľovi).
    /// </summary>
    public static class GlobalDataTransfer
    {
        static TraceS traceSource = new TraceS("DataTransfer");

        /// <summary>
        /// Zdroj trasovania, do ktorého sa zapisujú správy.
        /// </summary>
        public static TraceS TraceSource
        {
            get { return traceSource; }
            set { traceSource = value; }
        }

        /// <summary>
        /// Ladiaci režim: zapisujú sa aj podrobné správy komunikácie.
        /// </summary>
        public static bool IsDebugMode { get; set; }

        public static void HandleMessage(string message, TraceEventType eventType)
        {
            HandleMessage(message, eventType, false);
        }

        /// <summary>
        /// Zapíše správu; ak showMessage, zobrazí ju aj používateľovi.
        /// </summary>
        public static void HandleMessage(string message, TraceEventType eventType, bool showMessage)
        {
            traceSource.TraceEvent(eventType, 0, "{0}", message);
            if (showMessage)
                MessageBox.Show(message, "DataReader", MessageBoxButtons.OK, GetIcon(eventType));
        }

        public static void HandleException(Exception ex)
        {
            HandleException(ex, false);
        }

        public static void HandleException(Exception ex, bool showMessage)
        {
            HandleException(ex, showMessage, null);
        }

        public static void HandleException(Exception ex, bool showMessage, string message)
        {
            HandleException(ex, showMessage, message, null);
        }

        /// <summary>
        /// Zapíše chybu (s úvodným textom message a chybou, ktorá nastala pri jej spracovaní);
        /// <see cref="MessageException"/> sa zapíše s jej úrovňou.
        /// </summary>
        public static void HandleException(Exception ex, bool showMessage, string message, Exception innerEx)
        {
            TraceEventType eventType = ex is MessageException ? ((MessageException)ex).EventType : TraceEventType.Error;
            string text = string.IsNullOrEmpty(message) ? ex.Message : message + " " + ex.Message;
            if (ex is MessageException && ((MessageException)ex).IsMessage)
                traceSource.TraceEvent(eventType, 0, "{0}", text);
            else
                traceSource.TraceData(eventType, 0, text, ex);
            if (innerEx != null)
                traceSource.TraceData(TraceEventType.Error, 0, innerEx);
            if (showMessage)
                MessageBox.Show(text, "DataReader", MessageBoxButtons.OK, GetIcon(eventType));
        }

        static MessageBoxIcon GetIcon(TraceEventType eventType)
        {
            if (eventType <= TraceEventType.Error)
                return MessageBoxIcon.Error;
            if (eventType == TraceEventType.Warning)
                return MessageBoxIcon.Warning;
            return MessageBoxIcon.Information;
        }
    }
}
