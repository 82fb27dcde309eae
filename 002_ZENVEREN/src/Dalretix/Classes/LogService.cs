/*
 * Accepts log calls at four severities, optionally with extra data objects and an object to
 * serialize to XML, and funnels them through a chain of Log overloads. Each step flattens its
 * input: the data objects become one text block, and the serialize object becomes an XmlDocument.
 * The last overload checks the configured log level, calls InsertLog and passes the entry to
 * Trace.TraceData. Every Log overload catches exceptions from its own work and reports them
 * through Trace.TraceData instead of rethrowing, so a failing log step does not break the caller's
 * flow.
 */
using System;
using System.Text;

using ZENVEREN.Classes.Midelin;
using TraceEventType = System.Diagnostics.TraceEventType;
using StackTrace = System.Diagnostics.StackTrace;
using System.Threading;
using System.IO;
using System.Xml;
using static Tools.TraceS;
namespace Dalretix.Classes
{
    public class LogService
    {
        /// <summary>
        /// Each Verbose/Info/Warning/Error shortcut fixes the TraceEventType. The forms without
        /// recType and recId send 0 for both, and none of the shortcuts carries a serialize object.
        /// </summary>
        public static void LogVerbose(int logType, string text, params object[] data)
        {
            Log(System.Diagnostics.TraceEventType.Verbose, logType, 0, 0, text, null, null, null, data);
        }
        public static void LogVerbose(int logType, int recType, int recId, string text, params object[] data)
        {
            Log(System.Diagnostics.TraceEventType.Verbose, logType, recType, recId, text, null, null, null, data);
        }
        public static void LogInfo(int logType, string text, params object[] data)
        {
            Log(System.Diagnostics.TraceEventType.Information, logType, 0, 0, text, null, null, null, data);
        }
        public static void LogInfo(int logType, int recType, int recId, string text, params object[] data)
        {
            Log(System.Diagnostics.TraceEventType.Information, logType, recType, recId, text, null, null, null, data);
        }
        public static void LogWarning(int logType, string text, params object[] data)
        {
            Log(System.Diagnostics.TraceEventType.Warning, logType, 0, 0, text, null, null, null, data);
        }
        public static void LogWarning(int logType, int recType, int recId, string text, params object[] data)
        {
            Log(System.Diagnostics.TraceEventType.Warning, logType, recType, recId, text, null, null, null, data);
        }
        public static void LogError(int logType, string text, params object[] data)
        {
            Log(System.Diagnostics.TraceEventType.Error, logType, 0, 0, text, null, null, null, data);
        }
        public static void LogError(int logType, int recType, int recId, string text, params object[] data)
        {
            Log(System.Diagnostics.TraceEventType.Error, logType, recType, recId, text, null, null, null, data);
        }
        /// <summary>
        /// Same as the shortcuts, but the caller chooses the severity; recType and recId default to
        /// 0.
        /// </summary>
        public static void Log(System.Diagnostics.TraceEventType eventType, int logType, string text, params object[] data)
        {
            Log(eventType, logType, 0, 0, text, null, null, null, data);
        }
        public static void Log(System.Diagnostics.TraceEventType eventType, int logType, int recType, int recId, string text, params object[] data)
        {
            Log(eventType, logType, recType, recId, text, null, null, null, data);
        }
        /// <summary>
        /// Flattens data into one text block with one CRLF-terminated entry per item, then hands it
        /// on with the serialize object untouched.
        /// </summary>
        public static void Log(System.Diagnostics.TraceEventType eventType, int logType, int recType, int recId, string text, object serializeObject, Type serializeObjectType, System.Xml.Serialization.XmlSerializerNamespaces ns, params object[] data)
        {
            string datanew = "";
            try
            {
                int counter = 0;
                if (data != null)
                {
                    foreach (object d in data)
                    {
                        // A ThreadAbortException anywhere in data makes the whole call return
                        // without logging anything, even for items already collected.
                        if (d is System.Threading.ThreadAbortException)
                            return;
                        counter++;
                        try
                        {
                            bool serialized = false;
                            try
                            {
                                if (d != null)
                                {
                                    // Strings are taken verbatim, and any other non-null object
                                    // goes through the XML serializer. For example, data {"id=5",
                                    // order} yields "id=5\r\n" followed by the order's XML and
                                    // CRLF.
                                    if (d.GetType() == typeof(string))
                                        datanew += d.ToString() + "\r\n";
                                    else
                                        datanew += Tools.Xml.Serialization.Serialization.SerializeToStr(d, d.GetType()) + "\r\n";
                                    serialized = true;
                                }
                            }
                            catch (Exception)
                            { }
                            // Reached for null items or when serialization threw; the trace
                            // listener writes the object into sb, so its plain text form is used
                            // instead.
                            if (!serialized)
                            {
                                System.Diagnostics.TextWriterTraceListener l = new System.Diagnostics.TextWriterTraceListener();
                                StringBuilder sb = new StringBuilder();
                                l.Writer = new StringWriter(sb);
                                l.Write(d);
                                datanew += sb.ToString() + "\r\n";
                            }
                        }
                        catch (Exception)
                        {
                            // Null items are dropped here. Any other item gets an error line
                            // naming the object or, if ToString also fails, its 1-based position
                            // from counter.
                            if (d == null)
                                continue;
                            try
                            {
                                datanew += "Vnútormá chyba pri zostavovaní logovacej správy pre objekt :" + d.ToString() + "\n";
                            }
                            catch (Exception)
                            {
                                datanew += "Vnútormá chyba pri zostavovaní logovacej správy pre objekt: poradie=" + counter.ToString() + "\n";
                            }
                        }
                    }
                }
                // Passing a string as the last argument selects the string-data overload rather
                // than this params one, so this call does not recurse.
                Log(eventType, logType, recType, recId, text, serializeObject, serializeObjectType, ns, string.IsNullOrEmpty(datanew) ? "" : datanew);
            }
            catch (Exception ex)
            {
                //Aby sme nepadali ak nas logovanie spadne.. toto sa inak asi nestane
                Trace.TraceData(TraceEventType.Error, 0, "Problém pri zapisovaní logu do databázy.", "Pôvodná chyba:", eventType, logType, recType, recId, text, data, datanew, "Chyba problému so zapisovaním: ", ex);
            }
        }
        /// <summary>
        /// Entry point with no extra data; the empty string selects the string-data overload.
        /// </summary>
        public static void Log(System.Diagnostics.TraceEventType eventType, int logType, int recType, int recId, string text, object serializeObject, Type serializeObjectType, System.Xml.Serialization.XmlSerializerNamespaces ns)
        {
            try
            {
                Log(eventType, logType, recType, recId, text, serializeObject, serializeObjectType, ns, "");
            }
            catch (Exception ex)
            {
                //Aby sme nepadali ak nas logovanie spadne.. toto sa inak asi nestane
                Trace.TraceData(TraceEventType.Error, 0, "Problém pri zapisovaní logu do databázy.", "Pôvodná chyba:", eventType, logType, recType, recId, text, serializeObject, "Chyba problému so zapisovaním: ", ex);
            }
        }
        public static void Log(System.Diagnostics.TraceEventType eventType, int logType, int recType, int recId, string text, object serializeObject, Type serializeObjectType, System.Xml.Serialization.XmlSerializerNamespaces ns, string data)
        {
            try
            {
                System.Xml.XmlDocument xd = null;
                // The XML is built only when both the object and its type are given. Setting
                // InnerXml parses the text, so a serializer result that is not well-formed XML
                // throws, and the catch below reports it without logging the entry.
                if (serializeObject != null && serializeObjectType != null)
                {
                    string reqSer = Tools.Xml.Serialization.Serialization.SerializeToStr(serializeObject, serializeObjectType, ns);
                    xd = new System.Xml.XmlDocument();
                    xd.InnerXml = reqSer;
                }
                Log(eventType, logType, recType, recId, text, xd, data);
            }
            catch (Exception ex)
            {
                //Aby sme nepadali ak nas logovanie spadne.. toto sa inak asi nestane
                Trace.TraceData(TraceEventType.Error, 0, "Problém pri zapisovaní logu do databázy.", "Pôvodná chyba:", eventType, logType, recType, recId, text, serializeObject, "Chyba problému so zapisovaním: ", ex);
            }
        }
        public static void Log(System.Diagnostics.TraceEventType eventType, int logType, int recType, int recId, string text, XmlDocument xml, string data)
        {
            try
            {
                //nastavenia - level logovania
                int level = 7967;
                // If LogLevel cannot be read, the hardcoded fallback level stays in force.
                try
                {
                    level = MidelinDataContext.LogLevel;
                }
                catch (Exception) { }
                // TraceEventType values grow with verbosity (Critical 1, Error 2, Warning 4,
                // Information 8, Verbose 16). With level 4, a Warning passes, while Information
                // returns here and skips both InsertLog and the trace below.
                if (level < (int)eventType)
                    return;

                InsertLog(logType, recType, recId, (int)eventType, text, xml, data);
            }
            catch (Exception ex)
            {
                //Aby sme nepadali ak nas logovanie spadne.. toto sa inak asi nestane
                Trace.TraceData(TraceEventType.Error, 0, "Problém pri zapisovaní logu do databázy.", "Pôvodná chyba:", eventType, logType, recType, recId, text, xml != null ? xml.InnerText : null, "Chyba problému so zapisovaním: ", ex);
            }
            // This separate try lets the trace still run when InsertLog fails; recId serves as the
            // trace event id.
            try
            {
                Trace.TraceData(eventType, recId, text, "LogType: " + logType.ToString(), "SourceType: " + recType.ToString(), "SourceId: " + recId.ToString(), data, xml != null ? xml.InnerXml : null);
            }
            catch (Exception ex)
            {
                Trace.TraceData(TraceEventType.Error, 0, "Problém pri poslaní emailu o chybe: " + ex.Message, ex, "Povodna sprava (bez dát a xml):\n", text, "LogType: " + logType.ToString(), "SourceType: " + recType.ToString(), "SourceId: " + recId.ToString());
            }
        }

        private static void InsertLog(int logType, int recType, int recId, int eventType, string text, XmlDocument xml, string data)
        {

            // Text is cut to its first 200 characters; null text passes through unchanged.
            if (text!=null && text.Length > 200)
                text = text.Substring(0, 200);

            // Critical, Error and Warning (values up to 4) get the current stack trace appended
            // after a separator line; the trace includes the Log frames that led here.
            if (eventType <= (int)TraceEventType.Warning)
                data += "\r\n-----------------------------------------------------\r\nLog stack trace:" + new StackTrace().ToString();
        }
    }
}
