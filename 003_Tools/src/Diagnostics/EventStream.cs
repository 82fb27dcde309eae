using System;
using Tools;
using System.Diagnostics;
using System.Text;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Reflection;

namespace Tools.Diagnostics
{
    /// <summary>
    /// objekt slúži na zapisovanie Event do systemoveho logu
    /// </summary>
    public class EventStream
    {
        /// <summary>
        /// Kodove oznacenie (E.g ISO-8859-2). Pokial je prazdny pouzije sa systemove oznacenie.
        /// </summary>
        private string encodingName;

        /// <summary>
        /// Ak sa DefaultSource nezhoduje s aktualnym Source, potom použije defaultny Source pri vytváraní diagnostických hlásení.<br/>
        /// priklad hodnoty pri false  System.InvalidOperationException: Nebolo možné nájsť zdroj zadaný "PPhlasky", použitím registrovaného zdroja je vyhladaný jeho názov a naklying nie. Ak sa DefaultSource nezhoduje s aktualnym Source, potom použije defaultny Source pri vytváraní diagnostických hlásení.
        /// </summary>
        private bool useDefaultSourceIfSourceNotExist = true;

        /// <summary>
        /// skusi help application, ak neexistuje zdroj tak skusi sa vytvorit 
        /// uz od metód WriteError, WriteInformation, WriteFailureAudit a WriteSuccessAudit
        /// </summary>
        private bool tryToCreateNotExistSources = true;

        /// <summary>
        /// name of Log
        /// </summary>
        private string defaultLogName = "Application";

        /// <summary>
        /// flag doesn't be WriteEx
        /// </summary>
        private bool throwExIfNotWrite = true;

        /// <summary>
        /// objekt slúži na zapisovanie Event do systemoveho logu
        /// </summary>
        public EventStream()
        {
        }

        /// <summary>
        /// Kodove oznacenie (E.g ISO-8859-2). Pokial je prazdny pouzije sa systemove oznacenie.
        /// </summary>
        public string EncodingName
        {
            get
            {
                return encodingName;
            }
            set
            {
                encodingName = value;
            }
        }

        /// <summary>
        /// nazov deflaultneho sink
        /// </summary>
        private static string defaultSource = "WSH";
        /// <summary>
        /// zoznam source, ktore nemohli byt vytvorene
        /// </summary>
        private static List<string> notCreatedSources = new List<string>();
        /// <summary>
        /// zoznam source, ktore existujú na danom systéme
        /// </summary>
        private static List<string> existSources = new List<string>();


        /// <summary>
        /// reprezentuje defaultnu hodnotu source, prakticky je to string, ktory sa pouzije ak nie je zadany source trace listeneru
        /// ak pouzijeme hodnotu ktora neexistuje system ju vytvori a hodnotu da do zoznamu existujucich hodnôt
        /// </summary>
        public static string DefaultSource
        {
            get
            {
                return defaultSource;
            }
            set
            {
                defaultSource = value;
            }
        }


        /// <summary>
        /// reprezentuje defaultnu hodnotu source, prakticky je to string, ktory sa pouzije ak nie je zadany source trace listeneru
        /// ak pouzijeme hodnotu ktora neexistuje system ju vytvori a hodnotu da do zoznamu existujucich hodnôt
        /// </summary>
        public string DefSource
        {
            get
            {
                return DefaultSource;
            }
            set
            {
                // The default source and both source lists are static, so setting this on any
                // instance changes it for all instances.
                DefaultSource = value;
            }
        }

        /// <summary>
        /// ak je false potom sa metody WriteError, WriteInformation, WriteFailureAudit alebo WriteSuccessAudit ukonci exceptionom
        /// </summary>
        public bool UseDefaultSourceIfSourceNotExist
        {
            get { return useDefaultSourceIfSourceNotExist; }
            set { useDefaultSourceIfSourceNotExist = value; }
        }
       
        /// <summary>
        /// skusi help application, ak neexistuje zdroj tak skusi sa vytvorit 
        /// uz od metód WriteError, WriteInformation, WriteFailureAudit a WriteSuccessAudit
        /// </summary>
        public bool TryToCreateNotExistSources
        {
            get { return tryToCreateNotExistSources; }
            set { tryToCreateNotExistSources = value; }
        }


        /// <summary>
        /// name of Log
        /// </summary>
        public string DefaultLogName
        {
            get { return defaultLogName; }
            set { defaultLogName = value; }
        }
        /// <summary>
        /// skusi help application, ak neexistuje zdroj tak skusi sa vytvorit 
        /// uz od metód WriteError, WriteInformation, WriteFailureAudit a WriteSuccessAudit
        /// </summary>
        public static List<string> NotCreatedSources
        {
            get 
            {
                // The setter accepts null, so the list is recreated on read and callers always get
                // a list.
                if (notCreatedSources == null)
                    notCreatedSources = new List<string>();
                return EventStream.notCreatedSources; 
            }
            set { EventStream.notCreatedSources = value; }
        }

        /// <summary>
        /// list source, ktore nemohli byt vytvorene
        /// skusi help application, ak neexistuje zdroj tak skusi sa vytvorit 
        /// uz od metód WriteError, WriteInformation, WriteFailureAudit a WriteSuccessAudit
        /// </summary>
        public static List<string> ListNotCreatedSources
        {
            get { return EventStream.NotCreatedSources; }
            set { EventStream.NotCreatedSources = value; }
        }

        /// <summary>
        /// skusi help application, ak neexistuje zdroj tak skusi sa vytvorit 
        /// uz od metód WriteError, WriteInformation, WriteFailureAudit a WriteSuccessAudit
        /// </summary>
        public static List<string> ExistSources
        {
            get 
            {
                if (existSources == null)
                    existSources = new List<string>();
                return EventStream.existSources; 
            }
            set { EventStream.existSources = value; }
        }

        /// <summary>
        /// list source, ktore existuju
        /// skusi help application, ak neexistuje zdroj tak skusi sa vytvorit 
        /// uz od metód WriteError, WriteInformation, WriteFailureAudit a WriteSuccessAudit
        /// </summary>
        public List<string> ListExistSources
        {
            get { return EventStream.ExistSources; }
            set { EventStream.ExistSources = value; }
        }

        /// <summary>
        /// flag doesn't be WriteEx
        /// </summary>
        public bool ThrowExIfNotWrite
        {
            get { return throwExIfNotWrite; }
            set { throwExIfNotWrite = value; }
        }

        /// <summary>
        /// clear ListExistSources
        /// </summary>
        public void ClearListExistSources()
        {
            // This replaces the shared list instead of clearing it, so a reference taken earlier
            // keeps the old entries.
            EventStream.ExistSources = new List<string>();
        }

        /// <summary>
        /// clear ListNotExistSources
        /// </summary>
        public void ClearListNotExistSources()
        {
            EventStream.NotCreatedSources = new List<string>();
        }

        /// <summary>
        /// Do zoznamu Event log vypíše hlásenie pre Event Viewer
        /// </summary>
        /// <param name="source">Zdroj.</param>
        /// <param name="message">Správa v textovom formáte.</param>
        /// <param name="type">EventLogEntryType.</param>
        /// <param name="eventId">Identification of message.</param>
        /// <param name="categoryId">Zaradenie do kategórií.</param>
        /// <param name="rawData">Data v textovom formáte.</param>
        public void WriteEvent(string source, string message, EventLogEntryType type, int eventId = 0, int categoryId = 0, string rawData = null)
        {
            try
            {
                // The source may come back unchanged, as DefaultSource or as null, or the call may
                // throw. An empty source passes through unchanged, WriteEntry rejects it, and the
                // catch handles that.
                source = ControlSourceExist(source, true);               
                // A null message and null data become empty strings before encoding.
                if(string.IsNullOrEmpty(rawData))
                    rawData = "";
                if (string.IsNullOrEmpty(message))
                    message = "";
                // categoryId is cast to short, so values outside -32768..32767 wrap; e.g. 70000
                // becomes 4464. An empty EncodingName uses Encoding.Default, the system ANSI code
                // page. An unknown name throws and lands in the catch.
                EventLog.WriteEntry(source, message, type, eventId, (short)categoryId, string.IsNullOrEmpty(EncodingName) ? Encoding.Default.GetBytes(rawData) : Encoding.GetEncoding(EncodingName).GetBytes(rawData));
            }
            catch (Exception ex)
            {
                // With ThrowExIfNotWrite false, a failed write is only traced and stored in
                // EmbeddedException.
                ThrowEx(ex, this.ThrowExIfNotWrite);
            }
        }

        /// <summary>
        /// skontroluje ci exituje source, ak nie skusi sa vytvorit pokial je to v povolenom rospati, ak je povolene pouzije Ds, ak je povolene tak 
        /// returne reconnect ak nie vyhodi Exception, ak source je empty teak vráti pravý source
        /// </summary>
        /// <param name="source"></param>
        /// <param name="throwEx"></param>
        /// <returns></returns>
        private string ControlSourceExist(string source, bool throwEx)
        {
            // A null or empty source is returned as it is.
            if (string.IsNullOrEmpty(source))
                return source;
            // The cached lists are checked first, so the system is queried once per source.
            foreach (string s in EventStream.ExistSources)
                if (s == source)
                    return source;
            // A source whose creation already failed is not retried. The default source is
            // returned without checking that it exists.
            foreach (string s in EventStream.NotCreatedSources)
                if (s == source)
                {
                    if (!UseDefaultSourceIfSourceNotExist && throwEx)
                        throw new Exception(string.Format("Zdroj {0} neexistuje a nemôže byť vytvorený, pretože nemáte požadované práva.", source));
                    return UseDefaultSourceIfSourceNotExist ? DefaultSource : null;
                }
            // ExistSource also updates the cached lists.
            if (ExistSource(source))
                return source;
            // controlExist is false because existence was just checked. A failed create puts the
            // source in NotCreatedSources, so later calls stop at the loop above.
            if (TryToCreateNotExistSources && CreateSource(source, DefaultLogName, false))
                return source;
            if (UseDefaultSourceIfSourceNotExist)
                return DefaultSource;
            if (throwEx)
                throw new Exception(string.Format("Zdroj {0} neexistuje a nemôže byť vytvorený, pretože nemáte požadované práva.", source));
            return null;
           
        }

        /// <summary>
        /// exituje dany source?
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public bool ExistSource(string source)
        {
            try
            {
                // SourceExists searches all logs and can throw when one cannot be read. The catch
                // treats that as absent.
                bool ret = EventLog.SourceExists(source);
                if (ret)
                    ExistSources.Add(source);
                else
                    ExistSources.Remove(source);
                return ret;
            }
            catch (Exception ex)
            {
                // The error is traced and stored but not rethrown.
                ThrowEx(ex, false);
                ExistSources.Remove(source);
                return false;
            }
        }

        /// <summary>
        /// vytvori dany source
        /// </summary>
        /// <param name="source"></param>
        /// <param name="logName"></param>
        /// <param name="controlExist"></param>
        /// <returns></returns>
        public bool CreateSource(string source, string logName, bool controlExist)
        {
            // An empty source fails without being recorded in either list.
            if (string.IsNullOrEmpty(source))
                return false;
            try
            {
                if (controlExist)
                    if (ExistSource(source))
                        return true;
                if(string.IsNullOrEmpty(logName))
                    logName = DefaultLogName;
                // Creating a source needs write access to the event log registry keys. Without it,
                // the catch records the source as not creatable.
                EventLog.CreateEventSource(source, logName);
                ExistSources.Add(source);
                NotCreatedSources.Remove(source);
                return true;
            }
            catch (Exception ex)
            {
                ThrowEx(ex, false);
                ExistSources.Remove(source);
                NotCreatedSources.Add(source);
                return false;
            }
        }

        /// <summary>
        /// vymaze dany source
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public bool DeleteSource(string source)
        {
            // Empty or absent sources count as deleted.
            if (string.IsNullOrEmpty(source))
                return true;
            try
            {
                if (!ExistSource(source))
                    return true;
                EventLog.DeleteEventSource(source);
                ExistSources.Remove(source);
                NotCreatedSources.Remove(source);
                return true;
            }
            catch (Exception ex)
            {
                ThrowEx(ex, false);
                ExistSources.Remove(source);
                NotCreatedSources.Remove(source);
                return false;
            }

        }

        /// <summary>
        /// Zabezpečuje/zapisuje hlásenia do sucastneho listenera.
        /// </summary>
        internal static void ThrowEx(Exception ex)
        {
            ThrowEx(ex, true);
        }

        /// <summary>
        /// Zabezpečuje/zapisuje hlásenia do sucastneho listenera.
        /// </summary>
        internal static void ThrowEx(Exception ex, bool throwEx)
        {
            // A failure while tracing is ignored, so it cannot replace the original exception.
            try
            {
                WriteEx(ex);
            }
            catch (Exception) { }
            // This is a static field, so the last exception from any instance wins.
            embeddedException = ex;
            if (throwEx)
                throw embeddedException;
        }

        /// <summary>
        /// vyhodi diagnostickú správu ulozenú v sucastnom listeneri
        /// </summary>
        /// <param name="ex">Rezultat handlovania Exception.</param>
        private static void WriteEx(Exception ex)
        {
            // Trace.TraceError reaches every configured listener, which may include
            // EmailTraceListener. The date, time and version prefix becomes part of the format
            // string, and the exception fills {0}. GetExecutingAssembly is this library's
            // assembly.
            System.Diagnostics.Trace.TraceError(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.ffffff\n") + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + "\n{0}", ex);
        }
       
        /// <summary>
        /// iba pre uchovavanie ex - pri chybe neskoncim hned aktualnu funkcionalitu chcem ju docielit
        /// </summary>
        private static Exception embeddedException = new Exception("");

        /// <summary>
        /// uchovava posledny Exception vytvory sa noval Exception ked je null alebo ked dojde k chybe
        /// </summary>
        [XmlIgnore]
        public Exception EmbeddedException
        {
            get
            {
                try
                {
                    // This never returns null. A null field yields a new, empty Exception.
                    return embeddedException != null ? embeddedException : new Exception();
                }
                catch (Exception ex)
                {
                    ThrowEx(ex);
                }
                return null;
            }
            set
            {
                try
                {
                    embeddedException = value;
                }
                catch (Exception ex)
                {
                    ThrowEx(ex);
                }
            }
        }
    }
}
