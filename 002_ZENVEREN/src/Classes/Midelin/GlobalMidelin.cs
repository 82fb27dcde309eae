/*
 * Static state and logic for a meal-ordering terminal: the logged-in diner, the basket of pending
 * EatChanges, the shown day and panel mode, cached day-lock answers and the ordering tool object
 * are all static fields shared by every caller. OnInitilizeGlobalMidelin runs Initialize, which
 * loads settings, probes both database routes, initializes JedalenTools, picks the closest open
 * day, arms the timers and loads releasable kinds. A card read goes through OnCodeSubscribe, which
 * logs the diner in, prices the basket with GetPrices, validates it with CheckEatChange and
 * submits it with CheckAndMakeOrders. Basket edits go through AddFood and SetFood. The class talks
 * to the UI only by raising static events, and the UI answers through dialog callbacks such as
 * TimerIdlenessFinish, ContinueOrClearOrders and StayLogonOrLogout. The string and XElement
 * helpers all funnel into ConvertType and ConvertToDateTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Threading;
using System.Threading;
using System.Xml.Linq;
using System.Data.SqlClient;
using System.IO;
using ZENVEREN.ConfigEPTE.Messages;
using ZENVEREN.ConfigEPTE;
using ZENVEREN.ConfigEPTE.Readers;
using ZENVEREN.Classes.Data;
using ZENVEREN.Classes.Manager;
using Tools.Text;
using Timer = System.Windows.Forms.Timer;
using Message = ZENVEREN.ConfigEPTE.Messages.Message;
using ToolBarButton = ZENVEREN.ConfigEPTE.ToolBarButton;

namespace ZENVEREN.Classes.Midelin
{
    public static class GlobalMidelin
    {

        #region premenne a konstanty

        /// <summary>
        /// Date-only formats end in a literal midnight time: the T and the zeros are plain
        /// characters, so parsing with these patterns succeeds only for text that carries exactly
        /// that midnight time.
        /// </summary>
        public const String DateFormat  = "yyyy-MM-ddT00:00:00";
        public const String DateXmlFormat = "yyyy-MM-ddT00:00:00";
        public const String DateShortXmlFormat = "yyyy-MM-dd";
        public const String DateTimeFormat = "yyyy-MM-ddTHH:mm:ss";
        public const String DateTimeXmlFormat = "yyyy-MM-ddTHH:mm:ss";
        public const String DateTimeFormatMiliseconds = "yyyy-MM-ddTHH:mm:ss.fff";
        /// <summary>
        /// Display formats put the day first with dots. ConvertToDateTime tries ShowDateFormat
        /// first for short input and the two ShowDateTime formats last for long input.
        /// </summary>
        public const String ShowDateFormat = "dd.MM.yyyy";
        public const String ShowDateTimeFormat = "dd.MM.yyyy HH:mm:ss";
        public const String ShowDateTimeFormatMiliseconds = "dd.MM.yyyy HH:mm:ss.fff";

        #region Globalne premenne nastavovane v konstruktore

        /// <summary>
        /// A null value means the marker file has not been checked yet. The getter fills it once,
        /// and the answer then stays fixed for the rest of the process.
        /// </summary>
        private static Boolean? isDebugMode = null;
        public static Boolean IsDebugMode {
        get {
            // The file check happens on the first read only, so a debug.EPTE file created later
            // has no effect until restart. That first read also starts EventStopwatch, whatever
            // the check returns.
            if ( !isDebugMode.HasValue) {
            isDebugMode = new FileInfo(Path.Combine(Application.StartupPath, "debug.EPTE")).Exists;
            EventStopwatch.Start();
            }
            return isDebugMode.Value;
        }}

        private static Boolean? isDevelopDebugMode = null;
        public static Boolean IsDevelopDebugMode {
        get {
            if (!isDevelopDebugMode.HasValue) {
            // Same one-time file check as IsDebugMode, against a different marker file, but
            // without starting the stopwatch.
            isDevelopDebugMode = new FileInfo(Path.Combine(Application.StartupPath, "debug.develop.EPTE")).Exists;
            }
            return isDevelopDebugMode.Value;
        }}

        /// <summary>
        /// Shared stopwatch that records the named checkpoints passed to AddEvent by Initialize,
        /// the timers, OnCodeSubscribe, AddFood, GetPrices and the day-lock code.
        /// </summary>
        private static DalretixStopwatch eventStopwatch = new DalretixStopwatch();
        public static DalretixStopwatch EventStopwatch {
        get { return eventStopwatch; }
        set { eventStopwatch = value; }}

        /// <summary>
        /// Culture used by FirstDayOfWeek for the calendar and by GetFinishDateTime for day names
        /// in setting keys. ConvertToDateTime builds its own sk-SK instance, so replacing this
        /// property does not change date parsing.
        /// </summary>
        private static CultureInfo cultInfo = CultureInfo.CreateSpecificCulture("sk-sk");
        /// <summary>
        /// Lokalizovanie ciselnych premennych.
        /// </summary>
        public static CultureInfo CultureInfo {
        get { return cultInfo; }
        set { cultInfo = value; }}

        /// <summary>
        /// Holds the moment the type was loaded until Initialize, RefreshEatPanel, LogoutUser or
        /// the closest-day timer replace it with GetClosestDay.
        /// </summary>
        private static DateTime showedDay = DateTime.Now;

        /// <summary>
        /// Zobrazaovane datum v terminali objednavanie obedov.
        /// </summary>
        public static DateTime ShowedDay {
        get { return showedDay; }
        set { showedDay = value;  }}

        private static int showedKindId = 0;

        /// <summary>
        /// Identifikator druhu zobrazaovanych obedov v terminali objednavanie obedov.
        /// </summary>
        public static Int32 ShowedKindId {
        get { return showedKindId; }
        set { showedKindId = value; }}

        /// <summary>
        /// Basket of not yet submitted order changes. Each entry is identified by Day, KindId and
        /// MenuNo, and AddFood and SetFood keep at most one entry per such triple.
        /// </summary>
        private static List<EatChange> eatChanges = new List<EatChange>();

        /// <summary>
        /// Zoznam zmien v prihlaseni/odhlaseni jedal.
        /// </summary>
        public static List<EatChange> EatChanges {
        // Assigning null is tolerated: the next read creates an empty list, so callers can call
        // Count, Clear or Add without a null check.
        get { if (eatChanges == null) { eatChanges = new List<EatChange>(); } return eatChanges; }
        set { eatChanges = value; }}

        /// <summary>
        /// Null means nobody is logged in. Price lookup, limit checks, day-lock caching and the
        /// AddFood rules all switch between the logged-in and the anonymous path on this value.
        /// </summary>
        private static Jed_stravnici logedUser = null;
        
        /// <summary>
        /// Aktualne přihlásený používateľ terminálu objednávania jedál.
        /// </summary>
        public static Jed_stravnici LogedUser {
        get { return logedUser; }
        set { logedUser = value; }}

        /// <summary>
        /// Vrati alebo nastavi globalne nastavenia.
        /// </summary>
        private static StringParameterList globalSettings;

        public static StringParameterList GlobalSettings {
        // Loaded lazily from the database on first read. If RefreshGlobalSettings hits a
        // ConnectionLostException, the field stays null and the getter returns null.
        get { if (globalSettings == null) { RefreshGlobalSettings(); } return globalSettings; }
        set { globalSettings = value; }}

        /// <summary>
        /// The idle timer fires IdlenessTime minus IdlenessWarningTime seconds after the last
        /// activity. timerIdlenessRemainedTime then carries the warning time in milliseconds as the
        /// timeout of the warning dialog.
        /// </summary>
        private static Timer timerIdleness = new Timer();
        private static Int32 timerIdlenessRemainedTime = 0;

        /// <summary>
        /// Created lazily by GetClosestDay. Initialize attaches its Tick handler only after
        /// RefreshEatPanel and GetClosestDay have run, which guarantees the instance exists at that
        /// point.
        /// </summary>
        private static Timer timerRestartClossestDay;
        /// <summary>
        /// One-shot timer that is re-armed on every tick to fire just after the next midnight plus
        /// the releasing offset. It drives ActualDayChanged.
        /// </summary>
        private static Timer timerRefreshActualDay = new Timer();
        private static Timer timerTestConnection = new Timer();

        private static EatControlPanelMode showedEatControlPanel = EatControlPanelMode.Order;
        
        /// <summary>
        /// Which view the eat control shows: the order list or the basket. Several methods switch
        /// back to Order when the basket is empty or the panel is reset.
        /// </summary>
        public static EatControlPanelMode ShowedEatControlPanel {
        get { return showedEatControlPanel; }
        set  {
            // ShowedFoodsChanged is raised with a null sender only when the mode actually changes.
            // Assigning the current value again notifies nobody.
            if (showedEatControlPanel != value) {
                showedEatControlPanel = value;
                if (showedFoodsChanged != null) {
                    showedFoodsChanged(null);
                }
            }
            showedEatControlPanel = value;
        }}

        /// <summary>
        /// Shared default prompt. LogoutUser puts this same instance back into DefaultMessage, so
        /// changing its fields changes every later restore.
        /// </summary>
        public static ShowTextEventArgs defaultMessageIdent = new ShowTextEventArgs { IsDefault = true, Message = "Identifikovaním sa prihlásite.", TextType=TraceEventType.Information };

        private static ShowTextEventArgs defaultMessage = defaultMessageIdent;

        /// <summary>
        /// Predvolena sprava v pracovnom paneli.
        /// </summary>
        public static ShowTextEventArgs DefaultMessage {
        get { return defaultMessage; }
        set { defaultMessage = value; }}

        /// <summary>
        /// Created on demand by the JedalenTools getter and torn down by DestroyJedalenTools.
        /// isInitializedJedalenTools becomes true only after the object's initialize call returns
        /// an empty response.
        /// </summary>
        private static jedalen.toolsClass jedalenTools = null;

        public static Boolean isInitializedJedalenTools = false;

        /// <summary>
        /// threadLock lets at most one ThreadTestConnection loop run at a time. thrConnectionTest
        /// exposes that running thread while it holds the lock.
        /// </summary>
        private static Thread thrConnectionTest = null;
        private static volatile Object threadLock = new Object();

        /// <summary>
        /// Nastroj na pocitanie a kontrolovanie zmien v jedalnom liste jedalne.
        /// </summary>
        public static jedalen.toolsClass JedalenTools {
        // After DestroyJedalenTools clears the field, any read builds a fresh object that has not
        // been initialized. Calls that need an initialized tool first check
        // isInitializedJedalenTools.
        get { if (jedalenTools == null) { jedalenTools = new jedalen.toolsClass(); } return jedalenTools; }
        set { jedalenTools = value; }}

        /// <summary>
        /// Zoznam vypocitanych dni ci su zamknute alebo otvorene pre odobratie.
        /// </summary>
        private static List<CachedClossetDay> cachedClossetDays = new List<CachedClossetDay>();
        /// <summary>
        /// Zoznam vypocitanych dni ci su zamknute alebo otvorene pre odobratie.
        /// </summary>
        public static List<CachedClossetDay> CachedClossetDays {
        // Cache of IsDayLocked answers per day and user, each with the cutoff time that ends an
        // open answer. GetClosestDay reads the cutoff to schedule its timer, and
        // OnInitilizeGlobalMidelin empties the cache.
        get { return cachedClossetDays; }
        set { cachedClossetDays = value; }}

        private static List<ItemsScrollViewer> itemsScrollViewers = new List<ItemsScrollViewer>();
        public static List<ItemsScrollViewer> ItemsScrollViewers {
        get { return itemsScrollViewers; }
        set { itemsScrollViewers = value; }}

        /// <summary>
        /// Filled by LoadAllowedKinds with one entry per kind this terminal may release. Initialize
        /// empties it first, because LoadAllowedKinds only appends.
        /// </summary>
        private static List<ReleasableKind> releasabledKinds = new List<ReleasableKind>();
        public static List<ReleasableKind> ReleasableKinds {
        get { return releasabledKinds; }
        set { releasabledKinds = value; }}

        /// <summary>
        /// Set by InitializeJedalenTools from the druh_id of the matched terminal row.
        /// LoadAllowedKinds builds setting keys from it, so it must run after that initialization.
        /// </summary>
        private static int terminalId = 0;
        public static Int32 TerminalId {
        get { return terminalId; }
        set { terminalId = value; } }

        private static object thrConnectionTestLock = new object();

        public static Thread ThrConnectionTest
        {
        // Guarded by its own lock because the connection-test worker sets and clears this value
        // while other threads may read it.
        get { lock (thrConnectionTestLock) { return thrConnectionTest; } }
        set { lock (thrConnectionTestLock) { thrConnectionTest = value; } }
        }

        #endregion

        #endregion

        #region Na konverziu datovych typov

        /// <summary>
        /// Konvertuje hodnotu daneho objektu na pozadovany datovy typ.
        /// </summary>
        /// <param name="obj">Objakt obshaujary hodnotu, ktoru chceme skonvertovat na zadany datovy typ.</param>
        /// <param name="type">Datovy typ na ktory chceme konvertovat.</param>
        /// <returns>Objekt konvertovany na zadany datovy typ, v pripade neuspechu obdrzime typickakova hodnotu daneho datovaho typu. </returns>
        public static Object ConvertType(Object obj, Type type) {
            // Passes a null default, so a failed conversion to a value type yields null rather
            // than that type's zero.
            return ConvertType(obj, type, null);
        }

        /// <summary>
        /// Konvertuje hodnotu daneho objektu na pozadovany datovy typ.
        /// </summary>
        /// <param name="obj">Objakt obshaujary hodnotu, ktoru chceme skonvertovat na zadany datovy typ.</param>
        /// <param name="type">Datovy typ na ktory chceme konvertovat.</param>
        /// <param name="defaultValue">Vychodzia hodnota v pripade, ze sa nepodari konverzia</param>
        /// <returns>Objekt konvertovany na zadany datovy typ, v pripade neuspechu obdrzime prekový parameter defaultValue.</returns>
        public static Object ConvertType(Object obj, Type type, Object defaultValue) {
            try {
                // Convert.ChangeType reads strings with the current thread culture, so "12.50" or
                // "12,50" may fail here depending on its decimal separator. The fallbacks below
                // handle that for Decimal and Boolean.
                Object retValue = Convert.ChangeType(obj, type);
                // With a reference-type target a null input converts to null. That is mapped to
                // defaultValue here, so callers get their chosen default instead of null.
                if (retValue == null) { return defaultValue; }
                return retValue;
            }
            catch (Exception ex) {
                // Decimal fallback: dots become commas and the conversion is retried. "12.50"
                // becomes "12,50", which converts to 12.50 under a culture whose decimal separator
                // is a comma. Null or empty input returns defaultValue directly.
                if (type == typeof(Decimal)) {
                    try {
                        if (obj == null) { return defaultValue; }
                        String str = obj.ToString();
                        if (String.IsNullOrEmpty(str)) { return defaultValue; }
                        str = str.Replace('.', ',');
                        Object retValue = Convert.ChangeType(str, type);
                        if (retValue == null) { return defaultValue; }
                        return retValue;
                    }
                    catch (Exception ex2) { }
                }
                else if (type == typeof(Boolean)) {
                    try {
                        // Boolean fallback for numeric text, since "1" and "0" are not valid
                        // Boolean strings: "1" or "5" give true, "0" or "-1" give false. Text that
                        // is not an integer falls through to defaultValue.
                        Int32 val = (Int32)Convert.ChangeType(obj, typeof(Int32));
                        return (val > 0) ? true : false;
                    }
                    catch (Exception ex2) { }
                }
                // Every other failure ends here silently: any other target type, or a failed
                // fallback.
                return defaultValue;
            }
        }

        /// <summary>
        /// Konvertuje hodnotu daneho objektu na DateTime. Objekt je zvycajne typu String.
        /// </summary>
        /// <param name="obj">Objakt pre konverziu</param>
        /// <param name="format">Format DateTime datumu. Ak je NULL potom sa pouzije klasicky format (dd.MM.yyyy).</param>
        /// <param name="defaultValue">Vychodzia hodnota v pripade, ze sa nepodari konverzia</param>
        /// <returns>DateTime konvertovany na zadany datovy typ, v pripade neuspechu obdrzime prekový parameter defaultValue.</returns>
        public static DateTime? ConvertToDateTime(Object obj, String format, DateTime? defaultValue) {
            // A null input returns defaultValue before any work. A DateTime input is returned
            // unchanged by the cast below.
            if (obj == null) { return defaultValue; }
            DateTime retDateTime = DateTime.Now;
            String str = null;
            try {
                str = obj.ToString().Trim();
                // For a string input this cast throws and the catch swallows it. str keeps the
                // trimmed text, which the pattern matching below uses.
                retDateTime = ((DateTime)obj);
                return retDateTime;
            } catch (Exception ex) {
            }
            // Blank or whitespace-only text gives defaultValue.
            if (String.IsNullOrEmpty(str)) {
                return defaultValue;
            }
            // Parsing uses a fixed sk-SK culture for the time separator and related symbols,
            // independent of the CultureInfo property.
            IFormatProvider cult = new CultureInfo("sk-SK");
            if (String.IsNullOrEmpty(format)) {
                // With no explicit format, text of up to 10 characters is tried against date-only
                // patterns and longer text against date-time patterns, in the listed order, and
                // the first match wins. A padded day.month.year string of 10 characters matches
                // ShowDateFormat on the first try.
                if (str.Length <= 10) {
                    if (DateTime.TryParseExact(str, ShowDateFormat, cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, DateXmlFormat, cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, DateShortXmlFormat, cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, DateShortXmlFormat, cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "yyyy-M-dd", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "yyyy-MM-d", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "yyyy-M-d", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "yy-MM-dd", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "yy-M-dd", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "yy-MM-d", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "yy-M-d", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, ShowDateFormat, cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "d.MM.yyyy", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "dd.M.yyyy", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "d.M.yyyy", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "dd.MM.yy", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "d.MM.yy", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "dd.M.yy", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, "d.M.yy", cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    }
                } else {
                    // Long text is tried as ISO with milliseconds, ISO with seconds, then the
                    // dotted display forms with and without milliseconds. Text written with
                    // DateTimeFormat matches on the second try.
                    if (DateTime.TryParseExact(str, DateTimeFormatMiliseconds, cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, DateTimeFormat, cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, ShowDateTimeFormatMiliseconds, cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    } else if (DateTime.TryParseExact(str, ShowDateTimeFormat, cult, DateTimeStyles.None, out retDateTime)) {
                        return retDateTime;
                    }
                }
            } else if (DateTime.TryParseExact(str, format, cult, DateTimeStyles.None, out retDateTime)) {
                return retDateTime;
            }
            // No pattern matched, so the caller's default is returned.
            return defaultValue;
        }

        #endregion
        #region Pre zistovania atributov a ich hodnot z xml suboru

        /// <summary>
        /// Vrati hodnotu daneho atributu prekonvertovanu na bool, v pripade ak atribut nemá hodnotu, alebo nemože byť tak prekonvertovanu, vráti false.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Boolean AttributeValueBool(this XElement element, String name) {
            // Delegates to the typed AttributeValue with default false. "true", "1" or any
            // positive integer give true; an absent or unconvertible attribute gives false.
            return (Boolean)element.AttributeValue(name, typeof(Boolean), false);
        }

        /// <summary>
        /// Vrati hodnotu daneho atributu prekonvertovanu na bool, v pripade ak atribut nemá hodnotu, alebo nemože byť tak prekonvertovanu, vráti parameter defaultValue.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="defaultValue">Default hodnota, ktorá je vratená v pripade nasledujúcich problemov.</param>
        /// <returns></returns>
        public static Boolean AttributeValueBool(this XElement element, String name, Boolean defaultValue) {
            return (Boolean)element.AttributeValue(name, typeof(Boolean), defaultValue);
        }

        /// <summary>
        /// Vrati hodnotu daneho atributu prekonvertovanu na int, v pripade ak atribut nemá hodnotu, alebo nemože byť tak prekonvertovanu, vráti null.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Int32? AttributeValueInt(this XElement element, String name) {
            // An absent attribute or one that is not an integer under the current culture gives
            // null. The nullable cast accepts the boxed Int32 or null.
            return (Int32?)element.AttributeValue(name, typeof(Int32), null);
        }

        /// <summary>
        /// Vrati hodnotu Decimal v korektnej regionalizácii, alebo v pripade, že nepojde konverzia hodnotu null.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Decimal? AttributeValueDecimal(this XElement element, String name) {
            // Because of the Decimal fallback in ConvertType, both "3.40" and "3,40" convert.
            // Anything else gives null.
            return (Decimal?)element.AttributeValue(name, typeof(Decimal), null);
        }

        /// <summary>
        /// Vrati hodnotu atributu v DateTime v korektnej regionalizácii, alebo v pripade, že nepojde konverzia hodnotu null.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static DateTime? AttributeValueDate(this XElement element, String name, String format) {
            // Reads the raw attribute text without converting it, then parses it with
            // ConvertToDateTime using the given format only.
            String val = (String)element.AttributeValue(name, typeof(String), null);
            return GlobalMidelin.ConvertToDateTime(val, format, null);
        }

        /// <summary>
        /// Vrati hodnotu atributu v DateTime v korektnej regionalizácii, alebo v pripade, že nepojde konverzia hodnotu null.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DateTime? AttributeValueDate(this XElement element, String name) {
            String val = (String)element.AttributeValue(name, typeof(String), null);
            return GlobalMidelin.ConvertToDateTime(val, null, null);
        }

        /// <summary>
        /// Vráti hodnotu String daného atributu elementu. Hodnota je orezaná cez funkciu Trim. Ak atribut neobsahuje hodnotu vráti null.
        /// </summary>
        /// <param name="element">Element, ktorého atribut budeme hľadať.</param>
        /// <param name="name">Názov atributu.</param>
        /// <returns></returns>
        public static String AttributeValue(this XElement element, String name) {
            // Absent attributes stay null, because Trim(String) keeps null. Present values come
            // back with surrounding whitespace removed.
            return Trim((String)element.AttributeValue(name, typeof(String), null));
        }

        /// <summary>
        /// Vráti hodnotu atributu prekonvertovanú na daný datový typ.
        /// </summary>
        /// <param name="element">Element, ktorého atribut budeme hľadať.</param>
        /// <param name="name">Názov atributu.</param>
        /// <param name="type">Datový typ, do ktorej sa má hodnota atributu konvertovať.</param>
        /// <param name="defaultValue">Hodnota, ktorú vrati, v prípade, že sa atribut nenájde alebo nepojde konverzia na daný datový typ.</param>
        /// <returns></returns>
        public static Object AttributeValue(this XElement element, String name, Type type, Object defaultValue) {
            // A null element or an absent attribute returns defaultValue without attempting any
            // conversion.
            if (element == null || element.Attribute(name) == null || element.Attribute(name).Value == null) {
                return defaultValue;
            }
            // Conversion failures also come back as defaultValue, through ConvertType.
            return GlobalMidelin.ConvertType(element.Attribute(name).Value, type, defaultValue);
        }

        /// <summary>
        /// Vrati hodnotu daneho elementu prekonvertovanu na bool, v pripade ak element nemá hodnotu, alebo nemože byť tak prekonvertovanu, vráti defaultValue.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <param name="defaultValue">Default hodnota, ktorá je vratená v pripade nasledujúcich problemov.</param>
        /// <returns></returns>
        public static Boolean ElementValueBool(this XElement element, String name, Boolean defaultValue) {
            // Element counterparts of the attribute readers. They read the text of the first child
            // element with the given name and apply the same conversion and default rules.
            return (Boolean)element.ElementValue(name, typeof(Boolean), defaultValue);
        }

        /// <summary>
        /// Vrati hodnotu daneho elementu prekonvertovanu na bool, v pripade ak element nemá hodnotu, alebo nemože byť tak prekonvertovanu, vráti false.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Boolean ElementValueBool(this XElement element, String name) {
            return (Boolean)element.ElementValue(name, typeof(Boolean), false);
        }

        /// <summary>
        /// Vrati hodnotu daneho elementu prekonvertovanu na int, v pripade ak element nemá hodnotu, alebo nemože byť tak prekonvertovanu, vráti null.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Int32? ElementValueInt(this XElement element, String name) {
            return (Int32?)element.ElementValue(name, typeof(Int32), null);
        }

        /// <summary>
        /// Vrati hodnotu Decimal v korektnej regionalizácii, alebo v pripade, že nepojde konverzia hodnotu null.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Decimal? ElementValueDecimal(this XElement element, String name) {
            return (Decimal?)element.ElementValue(name, typeof(Decimal), null);
        }

        /// <summary>
        /// Vráti hodnotu String daného elementu. Hodnota je orezaná cez funkciu Trim. Ak element neobsahuje hodnotu vráti null.
        /// </summary>
        /// <param name="element">Element, v ktorom budeme hľadať.</param>
        /// <param name="name">Názov elementu.</param>
        /// <returns></returns>
        public static String ElementValue(this XElement element, String name) {
            return Trim((String)element.ElementValue(name, typeof(String), null));
        }

        /// <summary>
        /// Vráti zoznam neprázdnych hodnôt elementov s daným názvom. Hodnoty sú orezané cez funkciu Trim.
        /// </summary>
        /// <param name="element">Element, v ktorom budeme hľadať.</param>
        /// <param name="name">Názov elementov.</param>
        /// <returns></returns>
        public static List<String> ElementsValue(this XElement element, String name) {
            // No ordering attribute is given, so children keep document order.
            return ElementsValue(element, name, null);
        }

        /// <summary>
        /// Vráti zoznam neprázdnych hodnôt elementov s daným názvom, prípadne zoradený podľa daného atribútu. Hodnoty sú orezané cez funkciu Trim.
        /// </summary>
        /// <param name="element">Element, v ktorom budeme hľadať.</param>
        /// <param name="name">Názov elementov.</param>
        /// <returns></returns>
        public static List<String> ElementsValue(this XElement element, String name, String orderAtributeName) {
            if (element != null) {
                if (String.IsNullOrEmpty(orderAtributeName)) {
                    return element.Elements(name).Where(x => x != null && !String.IsNullOrEmpty(x.Value)).Select(x => Trim(x.Value)).ToList();
                } else {
                    // Children with empty text are dropped before sorting. Sorting compares the
                    // attribute values as strings, so "10" comes before "2". A child without the
                    // attribute sorts by a null key.
                    return element.Elements(name).Where(x => x != null && !String.IsNullOrEmpty(x.Value)).OrderBy(x => x.AttributeValue(orderAtributeName)).Select(x => Trim(x.Value)).ToList();
                }
            }
            // A null parent element gives an empty list rather than null.
            return new List<string>();
        }

        /// <summary>
        /// Vrati hodnotu elementu v DateTime v korektnej regionalizácii, alebo v pripade, že nepojde konverzia hodnotu null.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static DateTime? ElementValueDate(this XElement element, String name) {
            String val = (String)element.ElementValue(name, typeof(String), null);
            return GlobalMidelin.ConvertToDateTime(val, null, null);
        }

        /// <summary>
        /// Vráti hodnotu atribútu elementu.
        /// </summary>
        /// <param name="element">Element v ktorom sa nachádza element (dieta elementu) s atributom, ktorý chcete zistiť.</param>
        /// <param name="elementName">Názov elementu.</param>
        /// <param name="attributeName">Názov atribútu.</param>
        /// <returns>Hodnota atribútu. Ak element neexistuje alebo atribút neexistuje tak funkcia vráti null.</returns>
        public static String ElementAttributeValue(this XElement element, String elementName, String attributeName) {
            // Returns null when the parent or the named child is absent. Otherwise the attribute
            // text is trimmed by AttributeValue.
            if (element == null || element.Element(elementName) == null) { return null; }
            return element.Element(elementName).AttributeValue(attributeName);
        }

        /// <summary>
        /// Vráti hodnotu atribútu elementu prekonvertovanú na bool.
        /// </summary>
        /// <param name="element">Element v ktorom sa nachádza element (dieta elementu) s atributom, ktorý chcete zistiť.</param>
        /// <param name="elementName">Názov elementu.</param>
        /// <param name="attributeName">Názov atribútu.</param>
        /// <returns>Hodnota atribútu. Ak element neexistuje alebo atribút neexistuje tak funkcia vráti false.</returns>
        public static Boolean ElementAttributeValueBool(this XElement element, String elementName, String attributeName) {
            if (element == null || element.Element(elementName) == null) { return false; }
            return element.Element(elementName).AttributeValueBool(attributeName);
        }

        public static Decimal? ElementAttributeValueDecimal(this XElement element, String elementName, String attributeName) {
            if (element == null || element.Element(elementName) == null) { return null; }
            return element.Element(elementName).AttributeValueDecimal(attributeName);
        }

        /// <summary>
        /// Vráti hodnotu atribútu elementu prekonvertovanú na bool.
        /// </summary>
        /// <param name="element">Element v ktorom sa nachádza element (dieta elementu) s atributom, ktorý chcete zistiť.</param>
        /// <param name="elementName">Názov elementu.</param>
        /// <param name="attributeName">Názov atribútu.</param>
        /// <returns>Hodnota atribútu. Ak element neexistuje tak funkcia vráti defaultValue.</returns>
        public static Boolean ElementAttributeValueBool(this XElement element, String elementName, String attributeName, Boolean defaultValue) {
            // defaultValue covers only an absent child element. A child that exists but lacks the
            // attribute still yields false from AttributeValueBool.
            if (element == null || element.Element(elementName) == null) { return defaultValue; }
            return element.Element(elementName).AttributeValueBool(attributeName);
        }

        /// <summary>
        /// Vrati hodnotu daneho elementu prekonvertovanu na daný datový typ, v pripade ak element nemá hodnotu, alebo nemože byť tak prekonvertovanu, vráti defaultValue.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Object ElementValue(this XElement element, String name, Type type, Object defaultValue) {
            // Same guard as the attribute variant: a null element or an absent child returns
            // defaultValue unconverted.
            if (element == null || element.Element(name) == null || element.Element(name).Value == null) {
                return defaultValue;
            }
            return GlobalMidelin.ConvertType(element.Element(name).Value, type, defaultValue);
        }

        /// <summary>
        /// Vráti všetky elementy v danom elemente.
        /// </summary>
        /// <param name="element">Element kde sa hladaju prvky.</param>
        /// <param name="elementName">Názov elementu.</param>
        /// <returns></returns>
        public static IEnumerable<XElement> ElementDescendants(this XElement element, String elementName) {
            // Descendants walks every depth below the named child, while ElementElements below
            // returns only its direct children. An absent child gives an empty sequence in both.
            if (element == null || element.Element(elementName) == null) { return new List<XElement>(); }
            return element.Element(elementName).Descendants();
        }

        /// <summary>
        /// Vráti všetky elementy v danom elemente.
        /// </summary>
        /// <param name="element">Element kde sa hladaju prvky.</param>
        /// <param name="elementName">Názov elementu.</param>
        /// <returns></returns>
        public static IEnumerable<XElement> ElementDescendants(this XElement element, String elementName, String descendantsElementName) {
            if (element == null || element.Element(elementName) == null) { return new List<XElement>(); }
            return element.Element(elementName).Descendants(descendantsElementName);
        }

        /// <summary>
        /// Vráti všetky elementy v danom elemente.
        /// </summary>
        /// <param name="element">Element kde sa hladaju prvky.</param>
        /// <param name="elementName">Názov elementu.</param>
        /// <returns></returns>
        public static IEnumerable<XElement> ElementElements(this XElement element, String elementName) {
            if (element == null || element.Element(elementName) == null) { return new List<XElement>(); }
            return element.Element(elementName).Elements();
        }

        /// <summary>
        /// Vráti všetky elementy v danom elemente.
        /// </summary>
        /// <param name="element">Element kde sa hladaju prvky.</param>
        /// <param name="elementName">Názov elementu.</param>
        /// <returns></returns>
        public static IEnumerable<XElement> ElementElements(this XElement element, String elementName, String childElementsName) {
            if (element == null || element.Element(elementName) == null) { return new List<XElement>(); }
            return element.Element(elementName).Elements(childElementsName);
        }

        #endregion
        #region Na strings

        /// <summary>
        /// Null and empty strings pass through unchanged. Other text is lowercased with the current
        /// culture.
        /// </summary>
        public static String ToLowerOrDefault(this String val) {
            if (String.IsNullOrEmpty(val)) { return val; }
            return val.ToLower();
        }

        public static String ToLowerOrEmpty(this String val) {
            if (String.IsNullOrEmpty(val)) { return ""; }
            return val.ToLower();
        }

        public static String TrimOrEmpty(this String val) {
            return Trim(val, false);
        }

        public static String TrimOrDefault(this String val) {
            return Trim(val, true);
        }

        public static String Trim(String val) {
            return Trim(val, true);
        }

        /// <summary>
        /// Shared by every trim helper. retNullIfNull chooses whether a null input stays null
        /// (TrimOrDefault, Trim) or becomes "" (TrimOrEmpty).
        /// </summary>
        public static String Trim(String val, Boolean retNullIfNull) {
            if (val == null) {
                return retNullIfNull ? null : "";
            } else {
                return val.Trim();
            }
        }

        /// <summary>
        /// Unlike String.IsNullOrEmpty, the value is trimmed first, so "   " counts as empty. As an
        /// extension method it can be called on a null reference.
        /// </summary>
        public static Boolean IsNullOrEmpty(this String val) {
            return String.IsNullOrEmpty(Trim(val));
        }

        /// <summary>
        /// Converts with the current culture through ConvertType. Non-numeric text, null or
        /// overflow gives null, or the supplied default in the overload below.
        /// </summary>
        public static Int32? ToInt(this String val) {
            return (Int32?)GlobalMidelin.ConvertType(val, typeof(Int32), null);
        }

        public static Int32? ToInt(this String val, Int32? defaultValue) {
            return (Int32?)GlobalMidelin.ConvertType(val, typeof(Int32), defaultValue);
        }

        /// <summary>
        /// Accepts "true" and "false" as well as integers: positive numbers give true and zero or
        /// negative numbers give false. Anything else gives null.
        /// </summary>
        public static Boolean? ToBool(this String val) {
            return (Boolean?)GlobalMidelin.ConvertType(val, typeof(Boolean), null);
        }

        public static Boolean ToBool(this String val, Boolean defaultValue) {
            return (Boolean)GlobalMidelin.ConvertType(val, typeof(Boolean), defaultValue);
        }

        public static Decimal? ToDecimal(this String val) {
            return (Decimal?)GlobalMidelin.ConvertType(val, typeof(Decimal), null);
        }

        public static Decimal? ToDecimal(this String val, Int32? defaultValue) {
            // The Int32? default is widened to Decimal? before being passed on, so a null default
            // stays null and 5 becomes 5m.
            return (Decimal?)GlobalMidelin.ConvertType(val, typeof(Decimal), (Decimal?)defaultValue);
        }

        #endregion

        #region UDALOSTI

        #region ShowMessage

        /// <summary>
        /// Predstavuje metodu, ktora bude obsluhovat udalost ShowMessage.
        /// </summary>
        /// <param name="e"></param>
        public delegate void ShowMessageEventHandler(ShowMessageEventArgs e);

        public static event ShowMessageEventHandler ShowMessage;

        /// <summary>
        /// Vyvola udalost ShowMessage.
        /// </summary>
        /// <param name="e"></param>
        public static void OnShowMessage(ShowMessageEventArgs e) {
            // Raised synchronously on the caller's thread. Without subscribers the message is
            // dropped silently.
            if (ShowMessage != null) {
                ShowMessage(e);
            }
        }

        #endregion

        #region ShowedFoods

        public delegate void ShowedFoodChangedEventHandler(object sender);

        /// <summary>
        /// An explicit backing delegate lets the class invoke ShowedFoodsChanged directly from the
        /// panel-mode setter, RefreshShowedFoods, OnCodeSubscribe, LogoutUser and AddFood.
        /// </summary>
        private static ShowedFoodChangedEventHandler showedFoodsChanged = null;
        public static event ShowedFoodChangedEventHandler ShowedFoodsChanged {
        add { showedFoodsChanged += value; }
        remove { showedFoodsChanged -= value; }}

        #endregion

        #region CodeSubscribe

        /// <summary>
        /// Raised by OnCodeSubscribe with Loged true and the user's details, and by LogoutUser with
        /// Loged false.
        /// </summary>
        public delegate void CodeSubscribeEventHandler(object sender, CodeSubscribeEventArgs e);

        public static event CodeSubscribeEventHandler CodeSubscribe;

        #endregion

        #region PlaySound

        /// <summary>
        /// Predstavuje metódu, ktorá bude obsluhovaťudalosť PlaySound.
        /// </summary>
        /// <param name="soundType">Typ soru - PlaySoundEventArgs.</param>
        public delegate void PlaySoundEventHandler(SoundType soundType);

        public static event PlaySoundEventHandler PlaySound;

        /// <summary>
        /// Vyvola udalosť PlaySound.
        /// </summary>
        /// <param name="soundType">Typ soru - PlaySoundEventArgs.</param>
        public static void OnPlaySound(SoundType soundType) {
            // Subscribers map the SoundType to a sound. Read errors, refused orders and successful
            // reads all come through here.
            if (PlaySound != null) {
                PlaySound(soundType);
            }
        }

        #endregion

        #region DisposeMenuItem

        /// <summary>
        /// Predstavuje metódu, ktorá bude obsluhovaťudalosť DisposeMenuItem.
        /// </summary>
        public delegate void DisposeMenuItemEventHandler();

        public static event DisposeMenuItemEventHandler DisposeMenuItem;

        /// <summary>
        /// Vyvola udalosť DisposeMenuItem.
        /// </summary>
        public static void OnDisposeMenuItem() {
            if (DisposeMenuItem != null) {
                DisposeMenuItem();
            }
        }

        #endregion

        #region ShowFoodDetail

        /// <summary>
        /// Predstavuje metódu, ktorá bude obsluhovaťudalosť ShowFoodDetail.
        /// </summary>
        public delegate void ShowFoodDetailEventHandler(ShowFoodDetailEventArgs e);

        public static event ShowFoodDetailEventHandler ShowFoodDetail;

        /// <summary>
        /// Vyvola udalosť ShowFoodDetail.
        /// </summary>
        public static void OnShowFoodDetail(ShowFoodDetailEventArgs e) {
            if (ShowFoodDetail != null) {
                ShowFoodDetail(e);
            }
        }

        #endregion

        #region ShowEatControl

        /// <summary>
        /// Predstavuje metódu, ktorá bude obsluhovaťudalosť ShowEatControl.
        /// </summary>
        public delegate void ShowEatControlEventHandler(EatControlPanelMode eatControlPanel);

        /// <summary>
        /// Used to switch the eat panel between Order and Basket. RefreshEatPanel,
        /// RefreshShowedFoods, ContinueOrClearOrders and the closest-day timer all raise it.
        /// </summary>
        public static event ShowEatControlEventHandler ShowEatControl;

        /// <summary>
        /// Vyvola udalosť ShowEatControl.
        /// </summary>
        public static void OnShowEatControl(EatControlPanelMode eatControlPanel) {
            if (ShowEatControl != null) {
                ShowEatControl(eatControlPanel);
            }
        }

        #endregion

        #region ShowText

        public delegate void ShowTextEventHandler(ShowTextEventArgs e);

        public static event ShowTextEventHandler ShowText;

        /// <summary>
        /// Vyvola udalosť ShowText.
        /// </summary>
        public static void OnShowText(ShowTextEventArgs e) {
            if (ShowText != null) {
                ShowText(e);
            }
        }

        /// <summary>
        /// Sends the current DefaultMessage instance itself, so subscribers see any later changes
        /// made to that object.
        /// </summary>
        public static void ShowDefaultText() {
            if (ShowText != null) {
                ShowText(GlobalMidelin.DefaultMessage);
            }
        }

        #endregion

        #region FoodChanged

        public delegate void FoodChangedEventHandler(object sender, FoodChangedEventArgs e);

        /// <summary>
        /// Raised with a null argument by RefreshKinds and OnCodeSubscribe, meaning a full refresh,
        /// and with a FoodChangedEventArgs for a single entry by ChangeFoodOrder. Handlers must
        /// accept both.
        /// </summary>
        public static event FoodChangedEventHandler FoodChanged;

        #endregion

        #region ActualDayChanged

        public delegate void ActualDayChangedEventHandler();

        /// <summary>
        /// Raised only by the midnight timer tick, just before it re-arms for the next day.
        /// </summary>
        public static event ActualDayChangedEventHandler ActualDayChanged;

        /// <summary>
        /// Vyvola udalosť OnActualDayChanged.
        /// </summary>
        public static void OnActualDayChanged() {
            if (ActualDayChanged != null) {
                ActualDayChanged();
            }
        }

        #endregion

        #region GlobalMidelinInitialized

        public delegate void GlobalMidelinInitializedEventHandler();

        /// <summary>
        /// Raised at the end of OnInitilizeGlobalMidelin, and only when Initialize succeeded.
        /// </summary>
        public static event GlobalMidelinInitializedEventHandler GlobalMidelinInitialized;

        #endregion

        #region EatTerminalTouched

        public delegate void EatTerminalTouchedEventHandler();

        /// <summary>
        /// Raised on every ReStartTimerIdleness call, so it fires on card reads, basket edits and
        /// panel refreshes alike.
        /// </summary>
        public static event EatTerminalTouchedEventHandler EatTerminalTouched;

        #endregion

        #region UserLogouted

        public delegate void UserLogoutedEventHandler(Boolean showDefaultToolbarUp);

        /// <summary>
        /// Raised by LogoutUser only when inviteEvent is true, even if no user was logged in. The
        /// argument says whether the default toolbar should be shown.
        /// </summary>
        public static event UserLogoutedEventHandler UserLogouted;

        #endregion

        #endregion

        #region ON INITIALIZE

        /// <summary>
        /// Inicializuje globalny objekt midelin.
        /// </summary>
        public static void OnInitilizeGlobalMidelin() {
            // The startup notice uses a timeout of 1 so it closes almost immediately.
            OnShowMessage(new ShowMessageEventArgs() { TextTitle = "Spúšťa sa jedálenský terminál", TextDetail = "", 
            MsgType = System.Windows.Forms.MessageBoxIcon.Asterisk, Timeout = 1, AnswerMethod = null });

            // With no visible eat-ordering toolbar button the terminal is not used for ordering.
            // Old init errors are cleared and initialization stops before any database work.
            if ( !Manager.Manager.Config.AttendanceConfig.ToolBarCollection.Any(x => x.ToolBarType == ToolBarButton.Type.EatOrdering && x.Visible)) {
            Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.InitializeGlobalMidelin);
            Manager.Manager.MManS.ShowErrorMessages();
            return; }

            // Day-lock answers are computed again with the settings that Initialize is about to
            // reload.
            CachedClossetDays.Clear();

            // On failure a modal message with no timeout is shown and GlobalMidelinInitialized is
            // not raised. The detailed errors were already queued by Initialize.
            if ( !Initialize()) {
            OnShowMessage(new ShowMessageEventArgs()
                {
                TextTitle = "Nepodarilo sa pripojiť\n na databázu jedálne.",
                TextDetail = "Skontrolujte pripojenia v nastaveniach\naplikácie, prípadne aj sieť.", 
                MsgType = System.Windows.Forms.MessageBoxIcon.Exclamation,
                Timeout = -1, AnswerMethod=null, ModalWindow = true });
            return; }

            GlobalMidelin.RefreshShowedFoods(null);

            // A fresh default prompt with the same text is installed. Its TextType is left at its
            // default, not set to Information as in defaultMessageIdent.
            GlobalMidelin.DefaultMessage = new ShowTextEventArgs() { 
                Message = "Identifikovaním sa prihlásite.", IsDefault = true};
            GlobalMidelin.ShowDefaultText();

            if (GlobalMidelinInitialized != null) {
            GlobalMidelinInitialized();
            }
        }

        /// <summary>
        /// Inicializuje nastavnenia.
        /// </summary>
        public static Boolean Initialize() {
            // Every message category this code may produce is deleted first, so stale errors from
            // a previous run do not survive a successful reinitialization. Failures below add new
            // messages under InitializeGlobalMidelin.
            try {
                EventStopwatch.AddEvent("Initialize 1");
                
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.InitializeGlobalMidelin);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.TimerIdleness);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.AddFood);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.GetPrices);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.DayLocked);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.DisposeEatPanel);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.InitializeEatTools);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.CheckAndMakeOrders);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.ConnectionFail);
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.TimerRefreshActualDay);

                // The list is emptied and then replaced, so any caller still holding the old
                // reference keeps an empty list. LoadAllowedKinds refills the new one at the end.
                ReleasableKinds.Clear();
                ReleasableKinds = new List<ReleasableKind>();

                EventStopwatch.AddEvent("Initialize 2");

                // Logs out any user and empties the basket before reconnecting. Its GetClosestDay
                // call also creates timerRestartClossestDay, which later steps rely on.
                RefreshEatPanel(true, true, false);

                EventStopwatch.AddEvent("Initialize 3");

                // Settings are loaded before the connection checks because GetFinishDateTime,
                // IsDayLocked and LoadAllowedKinds read them.
                RefreshGlobalSettings();

                EventStopwatch.AddEvent("Initialize 4");

                // Any error in the optional counter data is ignored so it cannot block terminal
                // start-up.
                try {
                if (Manager.Manager.Config.EatConfig.CYNELIXFoodCounterInfo) {
                CYNELIXDatabase.Deserialize("", typeof(CYNELIXDatabase.UserFoodCounter)); }}
                catch (Exception ex) { }

                // Opening and closing a connection serves only to prove the SQL database is
                // reachable. A failure is logged and queued, and Initialize returns false at once.
                SqlConnection conn = null;
                try {
                conn = new SqlConnection(Manager.Manager.Config.EatConfig.ParametersMidelinDataContext.ConnectionString);
                conn.Open();
                conn.Close();
                 }
                catch (Exception ex) {
                Exception e = new Exception("Nepodarilo sa pripojiť na SQL databázu jedálne. Skontrolujte pripojenie v nastaveniach.", ex);
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, e);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message(
                "Pri inicializacií globálneho komponentu objednávacieho jedálenského terminálu nastala neočakávaná chyba (" + e.Message +
                ").", TraceEventType.Error, ErrorType.InitializeGlobalMidelin, e));                
                return false; }

                EventStopwatch.AddEvent("Initialize 5");

                Object resp = null;
                try {                
                // The tool reports success as an empty string. Non-empty text is its error
                // message, and a null response is a failure too; both are turned into exceptions
                // so the catch below records them.
                resp = JedalenTools.testconnection("Vfp.SqlClient", Manager.Manager.Config.EatConfig.ParametersODBCDataContext.ConnectionString);
                if (resp != null && resp.ToString().Length != 0) { throw new Exception("Nepodarilo sa pripojiť na databázu jedálne pomocou ODBC." +
                " Skontrolujte pripojenie v nastaveniach. Nastala chyba (" + resp.ToString() + ")."); }
                if (resp == null) { throw new Exception("Nepodarilo sa pripojiť na databázu jedálne pomocou ODBC." +
                " Skontrolujte pripojenie v nastaveniach. Nastala chyba (Vratená odpoveď je null)."); }
                } 
                catch (Exception ex) {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message(
                "Pri inicializacií globálneho komponentu objednávacieho jedálenského terminálu nastala neočakávaná chyba (" + ex.Message +
                ").", TraceEventType.Error, ErrorType.InitializeGlobalMidelin, ex));
                return false; }

                EventStopwatch.AddEvent("Initialize 6");

                // InitializeJedalenTools catches its own errors, so the flag checked on the next
                // line is the only sign of failure here.
                InitializeJedalenTools();

                EventStopwatch.AddEvent("Initialize 7");

                if (!isInitializedJedalenTools) { return false; }

                // Picks the first day that is still open for ordering. This may also arm the
                // closest-day timer.
                ShowedDay = GetClosestDay();

                EventStopwatch.AddEvent("Initialize 8");

                // Removing the handler before adding it keeps exactly one subscription when
                // Initialize runs again. Delegates on the same static method compare equal, so -=
                // finds the earlier one.
                if (timerIdleness != null) { timerIdleness.Stop(); }
                timerIdleness.Tick -= new EventHandler(timerIdleness_Tick);
                timerIdleness.Tick += new EventHandler(timerIdleness_Tick);

                timerRestartClossestDay.Tick -= new EventHandler(timerRestartClossestDay_Tick);
                timerRestartClossestDay.Tick += new EventHandler(timerRestartClossestDay_Tick);

                ReStartTimerIdleness();

                EventStopwatch.AddEvent("Initialize 9");

                // The interval is a whole day at most, plus the releasing offset and 10 seconds,
                // which fits in the int milliseconds that Timer.Interval takes.
                Nullable<TimeSpan> timeToMidnight = GetTimeToMidnight(true);
                if (timeToMidnight != null) {
                    timerRefreshActualDay.Interval = (int)timeToMidnight.Value.TotalMilliseconds;
                    timerRefreshActualDay.Start();
                } else {
                    Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, "Nepodarilo sa nastaviť časovač pre aktualizovanie dňa v objednávacom jedálenskom termináli.");
                    Manager.Manager.MManS.messageCollection.AddMessage(new Message(
                    "Nepodarilo sa nastaviť časovač pre aktualizovanie dňa objednávacieho jedálenského terminálu nastala neočakávaná chyba.",
                    TraceEventType.Error, ErrorType.TimerRefreshActualDay, null));
                }

                timerRefreshActualDay.Tick -= new EventHandler(timerRefreshActualDay_Tick);
                timerRefreshActualDay.Tick += new EventHandler(timerRefreshActualDay_Tick);

                EventStopwatch.AddEvent("Initialize 10");

                // Runs last because its setting keys need TerminalId, which InitializeJedalenTools
                // has just set, and the freshly loaded GlobalSettings.
                LoadAllowedKinds();
                return true;
            } catch (Exception ex) {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message(
                "Pri inicializacií globálneho komponentu objednávacieho jedálenského terminálu nastala neočakávaná chyba (" + ex.Message +
                ").", TraceEventType.Error, ErrorType.InitializeGlobalMidelin, ex));
            } finally {
                EventStopwatch.AddEvent("Initialize 100");
            }
            // Reached only after the general catch. The earlier return statements leave before
            // this display call.
            Manager.Manager.MManS.ShowErrorMessages();
            return false;
        }

        /// <summary>
        /// Vrati čas v milisekundách do polnoci (bez sekund a milisekúnd). Ak nastane chyba vrati null.
        /// </summary>
        /// <returns></returns>
        public static Nullable<TimeSpan> GetTimeToMidnight(Boolean includeOffsetReleasing) {
            // Time until the next midnight. At 23:00 with OffsetReleasing 15 this is 1 h, plus 15
            // min, plus the trailing 10 s, which gives 4,510,000 ms.
            DateTime nextMidnight = DateTime.Now.AddDays(1).Date;
            TimeSpan val = nextMidnight - DateTime.Now;
            // Guards against a non-positive span when the call lands exactly on midnight, by
            // waiting a full day instead.
            if (val.TotalMilliseconds < 1) { val = new TimeSpan(1, 0, 0, 0); }
            // pridame aj offset pre odosielanie
            if (Manager.Manager.Config.EatReleasingConfig.OffsetReleasing > 0) {
                val = val.Add(new TimeSpan(0, Manager.Manager.Config.EatReleasingConfig.OffsetReleasing, 0));
            }
            // The extra 10 seconds push the tick safely past the boundary, so the new date has
            // already begun when handlers run.
            return val.Add(new TimeSpan(0, 0, 10));
        }

        /// <summary>
        /// Zrusi zobazovanie JedalenToolsu.
        /// </summary>
        public static void DestroyJedalenTools() {
            // Nothing to tear down if the tool was never created.
            if (jedalenTools == null) { return; }            
            Manager.Manager.WriterEvent(EventLogEntryType.Information, "Zrušenie COM objektu JedalenTools.", 2);
            jedalenTools.Destroy();
            // Only a COM object has references to release; a managed implementation has none.
            if (System.Runtime.InteropServices.Marshal.IsComObject(jedalenTools))
                while (System.Runtime.InteropServices.Marshal.ReleaseComObject(jedalenTools) != 0);            
            // Clearing both field and flag makes the next JedalenTools read create a new object,
            // and forces InitializeJedalenTools before any card can be read.
            jedalenTools = null;
            isInitializedJedalenTools = false;
        }
        
        /// <summary>
        /// Inicializuje JedalenTools.
        /// </summary>
        public static void InitializeJedalenTools() {
            // A tool that is already initialized is destroyed first, so each initialization works
            // on a fresh object. DestroyJedalenTools resets the flag, so the next check then
            // passes.
            if (isInitializedJedalenTools) {
            DestroyJedalenTools(); }
            if (!isInitializedJedalenTools) { 
                try {
                Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.InitializeEatTools);

                MidelinDataContext ndc = new MidelinDataContext();
                // The terminal must match exactly one active Jed_druhies row with typ 52 whose
                // trimmed maska equals the configured TerminalIdentifier. Zero or several matches
                // show a modal message and throw, and the catch below queues the error.
                var data = ndc.Jed_druhies.Where(x => x.akt == true && x.typ == 52 && x.maska.Trim() == 
                    Manager.Manager.Config.EatConfig.TerminalIdentifier);
                if (data == null || (data != null && data.ToList().Count != 1) ||  (data != null && 
                    data.FirstOrDefault() == null)) {
                OnShowMessage(new ShowMessageEventArgs() { TextTitle = "Nenašiel sa identifikátor.", 
                    TextDetail = "Identifikátor terminálu sa nenachádza v databáze jedálne,\nprípadne je definovaných viacero terminálov\ns rovnakým identifikátorom. Skontrolujte ho\nv nastaveniach aplikácie.",
                    MsgType = System.Windows.Forms.MessageBoxIcon.Exclamation, Timeout = -1, AnswerMethod = null, ModalWindow=true });
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0,
                    new Exception("Nenašiel sa identifikátor. Identifikátor terminálu sa " + 
                    "nenachádza v databáze jedálne, prípadne je" + 
                    " definovaných viacero terminálov s rovnakým identifikátorom. Skontrolujte" +
                    " ho v nastaveniach aplikácie."));
                throw new Exception("Nenašiel sa identifikátor. Identifikátor terminálu sa " +
                "nenachádza v databáze jedálne, prípadne je" +
                " definovaných viacero terminálov s rovnakým identifikátorom. Skontrolujte" +
                " ho v nastaveniach aplikácie."); }

                // The matched row's druh_id identifies this terminal to the tool and is later
                // stored as TerminalId.
                Object resp = JedalenTools.initialize("Vfp.SqlClient", Manager.Manager.Config.EatConfig.ParametersODBCDataContext.ConnectionString,
                    "Jedalen_upsize", data.FirstOrDefault().druh_id);

                // As with testconnection, an empty string means success. Text or null leave the
                // tool uninitialized and are reported through the catch.
                if (resp != null && resp.ToString().Length!=0) { 
                isInitializedJedalenTools = false;
                throw new Exception("Pri inicializacií jedalenTools nastala chyba (" + resp.ToString() + ")."); }
                if (resp == null) { throw new Exception("Pri inicializacií jedalenTools nastala chyba (Vratená odpoveď je null)."); }
                
                // The flag is set before TerminalId. A ConnectionLostException is swallowed
                // without a queued message and leaves the flag false.
                isInitializedJedalenTools = true;

                TerminalId = data.FirstOrDefault().druh_id;
                } catch (ConnectionLostException ex) {
                } catch (Exception ex) {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                isInitializedJedalenTools = false;
                Manager.Manager.MManS.messageCollection.AddMessage(new Message(
                "Pri inicializacií nástroja pre komunikáciu s jedálňou nastala neočakávaná chyba (" + ex.Message +
                ").", TraceEventType.Error, ErrorType.InitializeEatTools, ex));
                }  
            }
            Manager.Manager.MManS.ShowErrorMessages();
        }

        public static void LoadAllowedKinds() {
            try {
            Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.LoadAllowedKinds);

            MidelinDataContext ndc = new MidelinDataContext();
            // Loads active kinds with typ 1 in poradie order. Each becomes a ReleasableKind unless
            // this terminal's setting excludes it.
            List<Jed_druhy> kinds = ndc.Jed_druhies.Where(x => x.akt == true && x.typ == 1).OrderBy(x => x.poradie).OrderBy(x => x.poradie).ToList();
            foreach (Jed_druhy k in kinds) {
                // Key built from terminal and kind, e.g. TerminalId 3 and druh_id 5 give
                // "Terminal.3.Druh.5.Poslat". A missing setting means the kind is included.
                Boolean sendIt = GlobalMidelin.GlobalSettings.GetValueBoolean("Terminal." + TerminalId + ".Druh." + k.druh_id + ".Poslat", true);
            if (sendIt)
            {
                // Number of menus per kind, defaulting to 1, used only when no explicit menu list
                // is configured.
                Int32? foodsPerKind = GlobalMidelin.GlobalSettings.GetValueInt("Druh." + k.druh_id + ".PocJedla", 1).Value;

                // An optional comma-separated list of menu numbers this terminal may release for
                // the kind.
                String val = GlobalMidelin.GlobalSettings.GetValue("Terminal." + TerminalId + ".Druh." + k.druh_id + ".Jedla");

                List<FoodReleasableDetail> frd = new List<FoodReleasableDetail>();
                
                if (val != null && val.Length > 0) {
                    // Entries are lowercased and trimmed. Entries containing 'v' are skipped and
                    // entries that are not integers are dropped, so "1, 2,v3,x" yields menus 1 and
                    // 2. FoodType is left at its default in this branch.
                    String[] parsedVal = val.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                    IEnumerable<String> parsedTrimmedVal = parsedVal.Select(x => x.ToLower().Trim());
                    foreach (String v in parsedTrimmedVal) {
                        if ( !v.ToLower().Contains('v')) {
                        Int32 convVal = 0;
                        if (Int32.TryParse(v.ToLower().Trim(), out convVal)) {
                        frd.Add(new FoodReleasableDetail() { FoodNo = convVal });
                        } }
                    }                    
                } else if ( foodsPerKind.HasValue && foodsPerKind > 0) {
                // Without a list, menus 1 up to PocJedla are all allowed as Normal. PocJedla 3
                // gives menus 1, 2 and 3.
                for (Int32 i = 1; i <= foodsPerKind; i++) {
                frd.Add(new FoodReleasableDetail() { FoodNo = i,  FoodType = ReleasableFoodType.Normal }); } }

                // AllowedAllFoodsNo is true exactly when no explicit list was configured. Appends
                // without clearing; Initialize empties the list beforehand.
                GlobalMidelin.ReleasableKinds.Add(new ReleasableKind() { 
                    KindId = k.druh_id, Order = k.poradie, Name = k.nazov.Trim(), 
                    FoodReleasableDetails = frd, AllowedAllFoodsNo = (val != null && val.Length > 0) ? false : true,
                    ActivateTime = DateTime.MinValue, JedDruh = k});
            } }

            } catch (ConnectionLostException ex) { 
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri zisťovaní vydávaných druhov jedál nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.LoadAllowedKinds, ex)); }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        #endregion

        #region EVENTS - EVENTS

        #region ON IDLE

        /// <summary>
        /// Po uplynuti casu nepouzivania terminala postupne zavrie okno platby a ostatne okna.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void timerIdleness_Tick(object sender, EventArgs e) {
            // Idle handling: if IdlenessWarningTime is 0 the panel is reset at once. If the
            // terminal holds anything that could be lost, a warning dialog counts down instead.
            // Otherwise the timer just stops until the next activity restarts it.
            try {
            EventStopwatch.AddEvent("Idle timer tick");

            // The reset logs out, clears the basket and restarts the timer through
            // RefreshEatPanel.
            if (Manager.Manager.Config.EatConfig.IdlenessWarningTime == 0) {
            RefreshEatPanel(true, true, false);
            } else if (ShowedDay.Date != GetClosestDay().Date || EatChanges.Count > 0 || 
                LogedUser != null || ShowedEatControlPanel != EatControlPanelMode.Order) {
                // A differing shown day, a non-empty basket, a logged-in user or the basket panel
                // count as unsaved state. The dialog's timeout is the warning time, e.g.
                // IdlenessTime 60 and IdlenessWarningTime 15 give a tick after 45 s and a 15,000
                // ms countdown.
                timerIdleness.Stop();
                OnShowMessage(new ShowMessageEventArgs() { MsgType = MessageBoxIcon.Warning,
                Timeout = timerIdlenessRemainedTime, AnswerMethod = TimerIdlenessFinish, DefaultDialogResult = System.Windows.Forms.DialogResult.No,
                TextBtnCancel = "Nepokračovať", TextBtnOk = "Pokračovať", TextTitle = "Pokračovať \nv objednávaní?",
                TextDetail = "Z dôvodu dlhodobej nečinnosti\nbudú o chvíľu zrušené všetky objednávky\na prihásený užívateľ bude odhlásený!" });
            } else {
            // Already in the default state, so there is nothing to warn about. The timer stays
            // stopped until ReStartTimerIdleness runs again.
            timerIdleness.Stop(); }
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "V časovači dlhodobej nečinnosti nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.TimerIdleness, ex));
            } finally {
            EventStopwatch.AddEvent("Idle timer tick end"); }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        public static void TimerIdlenessFinish(DialogResult dr) {
            // Yes keeps the session and starts a new idle period. No performs a full reset that
            // also asks for the default toolbar. Any other result leaves the timer stopped.
            if (dr == DialogResult.Yes) { ReStartTimerIdleness(); return; }
            if (dr == DialogResult.No) { RefreshEatPanel(true, true, true); }
        }

        public static void ReStartTimerIdleness() {
            // Called on almost every interaction: card reads, basket edits, panel refreshes and
            // kind reloads. Each call pushes the idle deadline forward and raises
            // EatTerminalTouched.
            try {
            if (EatTerminalTouched != null) {
            EatTerminalTouched();
            }

            Manager.Manager.MManS.messageCollection.DeleteMessages(ErrorType.TimerIdleness);

            timerIdleness.Stop();
            // IdlenessTime 0 turns idle handling off and the timer stays stopped.
            if (Manager.Manager.Config.EatConfig.IdlenessTime != 0) {
                // IdlenessTime must exceed IdlenessWarningTime. Otherwise the interval is zero or
                // negative, the Timer rejects it, and the catch below queues a TimerIdleness
                // message.
                timerIdleness.Interval = (Manager.Manager.Config.EatConfig.IdlenessTime - 
                    Manager.Manager.Config.EatConfig.IdlenessWarningTime) * 1000;

                timerIdlenessRemainedTime = Manager.Manager.Config.EatConfig.IdlenessWarningTime * 1000;
                timerIdleness.Start();
            } 
        } catch (Exception ex) {
        Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
        Manager.Manager.MManS.messageCollection.AddMessage(new Message(
        "Pri reštarte časovača dlhodobej nečinnosti nastala neočakávaná chyba (" + ex.Message +
        ").", TraceEventType.Error, ErrorType.TimerIdleness, ex)); }

        Manager.Manager.MManS.ShowErrorMessages();
        }

        private static void timerRestartClossestDay_Tick(object sender, EventArgs e) {
            EventStopwatch.AddEvent("Close days timer tick");            
            // One-shot timer: it stops itself so the GetClosestDay call below may arm it again for
            // the next cutoff, which GetClosestDay does only while the timer is disabled.
            timerRestartClossestDay.Stop();

            // The shown day moves forward only when nobody is logged in and the basket is empty.
            // Otherwise the tick does nothing and the timer stays off until a later GetClosestDay
            // call arms it.
            if (LogedUser == null && EatChanges.Count == 0) {
                ShowedDay = GetClosestDay();
                if (ShowedEatControlPanel != EatControlPanelMode.Order) {
                    GlobalMidelin.OnShowEatControl(EatControlPanelMode.Order);
                } else {
                RefreshShowedFoods(null); }
            }

            EventStopwatch.AddEvent("Close days timer tick end");
        }

        private static void timerRefreshActualDay_Tick(object sender, EventArgs e) {
            try {
            EventStopwatch.AddEvent("Actual day timer tick");
            
            // Stopped before handlers run, then re-armed with a fresh interval. Firing at 00:15:10
            // with offset 15 gives 23:44:50 plus 15 min plus 10 s, exactly 24 h, so it fires at
            // the same time the next day.
            timerRefreshActualDay.Stop();
            OnActualDayChanged();
            Nullable<TimeSpan> timeToMidnight = GetTimeToMidnight(true);
            if (timeToMidnight.HasValue) {
                timerRefreshActualDay.Interval = (int)timeToMidnight.Value.TotalMilliseconds;
                timerRefreshActualDay.Start();
            } else {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, "Nepodarilo sa nastaviť časovač pre aktualizovanie dňa v objednávacom jedálenskom termináli.");
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Nepodarilo sa nastaviť časovač pre aktualizovanie dňa objednávacieho jedálenského terminálu nastala neočakávaná chyba.",
            TraceEventType.Error, ErrorType.TimerRefreshActualDay, null));
            }
            } catch(Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, "Nepodarilo sa nastaviť časovač pre aktualizovanie dňa v objednávacom jedálenskom termináli. Chyba: " + ex.Message);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Nepodarilo sa nastaviť časovač pre aktualizovanie dňa objednávacieho jedálenského terminálu nastala neočakávaná chyba.",
            TraceEventType.Error, ErrorType.TimerRefreshActualDay, ex));
            } finally {
            EventStopwatch.AddEvent("Actual day timer tick end"); }
        }

        #endregion

        #region ON CONNECTION TEST

        public static void ThreadTestConnectionStart() {
            // Each call starts a new foreground thread and passes the thread itself as the
            // argument, so the worker can publish it through ThrConnectionTest.
            Thread t = new Thread(ThreadTestConnection);
            t.Start(t);
        }

        private static void ThreadTestConnection(object p) {
            // If another test loop holds the lock this thread ends at once, so several outage
            // reports start only one loop.
            if (Monitor.TryEnter(threadLock)) {
            ThrConnectionTest = (Thread)p;
            try {
            Int32 attempt = 0;
            while (true) {
                // The idle timer is stopped and the modal outage notice shown only on the first
                // pass. Later attempts just sleep and retry.
                if (attempt == 0) {
                if (timerIdleness.Enabled) {
                timerIdleness.Stop(); }
                OnShowMessage(new ShowMessageEventArgs() { AnswerMethod = null, ModalWindow = true, MsgType = MessageBoxIcon.Exclamation,
                TextTitle = "Výpadok spojenia.", TextDetail = "Nastal výpadok spojenia.\nTerminál sa automaticky pokúša\no obnovu spojenia.",
                Timeout = -1 });
                }
                attempt++;

                // Waits TestConnectionTime seconds before each attempt; 0 retries with no pause.
                Thread.Sleep(Manager.Manager.Config.EatConfig.TestConnectionTime * 1000);
                try {
                // Creating the data context is the probe. A ConnectionLostException keeps the loop
                // going; success reports recovery and ends it.
                MidelinDataContext ndc = new MidelinDataContext(); 
                Manager.Manager.WriterEvent(EventLogEntryType.Information, "Spojenie s databázou obnovené", 1);
                OnShowMessage(new ShowMessageEventArgs() { AnswerMethod = ConnectionIsOnline, MsgType = MessageBoxIcon.Information,
                TextTitle = "Spojenie obnovené.", TextDetail = "Výpadok spojenia bol odstránený.\nSpojenie s databázou je znovu nadviazané.",
                TextBtnCancel = "Pokračovať", Timeout = 5000 });
                break;
                } catch (ConnectionLostException ex) { }
            } } catch (ThreadAbortException ex) {
            } finally {
            // Runs on this same thread, as Monitor.Exit requires, also after an abort. The
            // published thread reference is cleared after the lock is released.
            Monitor.Exit(threadLock);
            ThrConnectionTest = null;
            } }
        }

        /// <summary>
        /// Whatever the answer, the old tool and idle timer are torn down, the panel is reset, and
        /// both global components are initialized again.
        /// </summary>
        public static void ConnectionIsOnline(DialogResult dr) {
            DisposeEatPanel();
            RefreshEatPanel(true, true, false);
            OnInitilizeGlobalMidelin();
            GlobalReleaser.OnInitilizeGlobalReleaser();
        }

        /// <summary>
        /// Dispose vsetkych casti potrebnych pre funkcnost jedalenskeho panela.
        /// </summary>
        public static void DisposeEatPanel() {
            // Stops and disposes the idle timer, then releases the tool object. Errors are queued
            // as DisposeEatPanel and shown right after.
            try {
                timerIdleness.Stop();
                timerIdleness.Dispose();
                DestroyJedalenTools();
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Nepodarilo sa korektne ukončiť okno objednavacieho terminalu. Nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.DisposeEatPanel, ex)); }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        /// <summary>
        /// Obnovi panel prihlasovania a odhlasovania stravy.
        /// </summary>
        /// <param name="logoutUser">Ak sa obnovuje odhlasi prihlaseneho uzivatela.</param>
        public static void RefreshEatPanel(Boolean logoutUser, Boolean clearShoppingCart, Boolean showDefaultToolbarUp) {
            // logoutUser true ends the session through LogoutUser, which raises UserLogouted.
            // false keeps the user and calls ClearSumOrdersCount and GetDispCredit on the user.
            if (LogedUser != null) {
                if (logoutUser) {
                LogoutUser(true, showDefaultToolbarUp, false);
                } else {
                LogedUser.ClearSumOrdersCount();
                LogedUser.GetDispCredit(); }
            }

            // When false the basket survives the refresh, unless LogoutUser above has already
            // cleared it.
            if (clearShoppingCart) {
            EatChanges.Clear(); }
            
            ShowedDay = GetClosestDay();

            // Leaving the basket view repaints the order list through ShowEatControl. Otherwise
            // the order list is refreshed directly.
            if (ShowedEatControlPanel == EatControlPanelMode.Basket) {
                GlobalMidelin.OnShowEatControl(EatControlPanelMode.Order);
            } else {
            RefreshShowedFoods(null); }

            ReStartTimerIdleness();
        }

        #endregion
        #region ON RELOAD GlobalSettings

        public static void RefreshGlobalSettings() {
            try {
                MidelinDataContext ndc = new MidelinDataContext();
                // The settings live in the nastav column of the first Jed_firmas row and are
                // parsed by StringParameterList.GetList.
                var data = ndc.Jed_firmas.Select(x => x.nastav);
                // A ConnectionLostException keeps the previous settings. Other exceptions
                // propagate to the caller.
                GlobalSettings = StringParameterList.GetList(data.FirstOrDefault());
            } catch (ConnectionLostException ex) { }
        }

        #endregion
        #region ON FIRST DAY

        public static DateTime FirstDayOfWeek(this DateTime date) {
            int ofs = (int)CultureInfo.Calendar.GetDayOfWeek(date);
            // Sunday counts as 7 instead of 0. With a Monday-start culture such as sk-sk, a Sunday
            // steps back 6 days and a Wednesday 2 days, and the result is that Monday at midnight.
            ofs = (ofs == 0) ? 7 : ofs;
            return date.AddDays(-1 * (ofs - (int)CultureInfo.DateTimeFormat.FirstDayOfWeek)).Date;
        }

        #endregion
        #region ON RELOAD KINDS

        /// <summary>
        /// Restarts the idle timer, then asks views to redraw with the given sender.
        /// </summary>
        public static void RefreshShowedFoods(object sender) {
            ReStartTimerIdleness();
            if (showedFoodsChanged != null) {
                showedFoodsChanged(sender);
            }

            // An emptied basket cannot stay on screen, so the panel returns to the order list.
            if (ShowedEatControlPanel == EatControlPanelMode.Basket && EatChanges.Count == 0) {
                GlobalMidelin.OnShowEatControl(EatControlPanelMode.Order);
            }
        }

        #endregion

        #region SUBSCRIBE AND LOGOUT

        #region ON SUBSCRIBE

        /// <summary>
        /// Spracuje prihlasenie ocipovaneho uzivatela.
        /// </summary>
        public static void OnCodeSubscribe(Object sender, ReadCodeEventArgs e) {
            try {
            // Event data for CodeSubscribe. Loged stays false unless the read ends in a successful
            // login below.
            CodeSubscribeEventArgs ea = new CodeSubscribeEventArgs() { Code = e.Code };

            EventStopwatch.AddEvent("MidelinSubscribe init");

            ReStartTimerIdleness();

            // Without an initialized tool no one can log in: a warning text, a queued error and
            // the error sound, and CodeSubscribe is not raised.
            if ( !isInitializedJedalenTools) {
            OnShowText(new ShowTextEventArgs() { 
            Message = "Nie je možné prihlásenie užívateľa.", TextType = TraceEventType.Warning });

            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, "Nie je možné " +
            "prihlásenie užívateľa. Nie je inicializovaný nástroj pre komunikáciu s jedálňou.");

            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri odsnímaní stravníka nastala neočakávaná chyba (Nie je inicializovaný nástroj pre komunikáciu s jedálňou).",
            TraceEventType.Error, ErrorType.OnCodeSubscribe, new Exception("Pri odsnímaní stravníka nastala neočakávaná chyba (Nie je inicializovaný nástroj pre" +
            " komunikáciu s jedálňou).")));
            OnPlaySound(SoundType.ReadingError);
            return; }

            // Repeated reads of the same card within InsensitiveTime seconds are ignored. A
            // countdown text is shown only in the second half of the window: with 10 s, a repeat
            // after 7 s leaves 3 s, 3 < 5, and shows "4s", while a repeat after 2 s leaves 8 s and
            // is dropped silently.
            if (Manager.Manager.Config.EatConfig.InsensitiveTime > 0 && !String.IsNullOrEmpty(LastCardCode) &&
                LastCardCode == e.Code && (DateTime.Now - LastCardCodeTime) <=
                TimeSpan.FromSeconds(Manager.Manager.Config.EatConfig.InsensitiveTime)) {
                if (((LastCardCodeTime + TimeSpan.FromSeconds(Manager.Manager.Config.EatConfig.InsensitiveTime)) -
                DateTime.Now).Seconds < (Manager.Manager.Config.EatConfig.InsensitiveTime / 2)) {    
                OnShowText(new ShowTextEventArgs() { 
                Message = "Rovnaká karta sa môže identifikovať až o " +
                (((LastCardCodeTime + TimeSpan.FromSeconds(Manager.Manager.Config.EatConfig.InsensitiveTime)) - 
                DateTime.Now).Seconds + 1).ToString() + "s.",
                TextType = TraceEventType.Information }); }
                return; }

            // Updated only for accepted reads, so ignored repeats do not extend the window.
            LastCardCode = e.Code;
            LastCardCodeTime = DateTime.Now;

            EventStopwatch.AddEvent("MidelinSubscribe init end");
            
            Jed_stravnici user = Jed_stravnici.LoginUser(e.Code);

            // A second read by the user who is already logged in confirms a non-empty basket
            // through CheckAndMakeOrders. With an empty basket it only acknowledges the read.
            if (LogedUser != null && user != null && LogedUser.strav_id == user.strav_id && EatChanges.Count > 0) {
            e.Card = new Data.Card() { Id = LogedUser.strav_id };
                CheckAndMakeOrders(false);
                return;
            } else if (LogedUser != null && user != null && LogedUser.strav_id == user.strav_id && EatChanges.Count == 0) {
            e.Card = new Data.Card() { Id = LogedUser.strav_id };
                OnShowText(new ShowTextEventArgs() { Message = "Užívateľ je už prihlásený.", TextType = TraceEventType.Information });
                OnPlaySound(SoundType.ReadingOk);
                return;
            }
            
            EventStopwatch.AddEvent("MidelinSubscribe login end");

            // Unknown card: the modal or text warning depends on ShowWelcomeScreenAfterLogin. No
            // CodeSubscribe or FoodChanged is raised on this path.
            if (user == null) {
                if (Manager.Manager.Config.EatConfig.ShowWelcomeScreenAfterLogin) {
                OnShowMessage(new ShowMessageEventArgs() { MsgType = MessageBoxIcon.Warning, Timeout = 5000, AnswerMethod = null,
                DefaultDialogResult = System.Windows.Forms.DialogResult.No, TextTitle = "Neznáma, alebo zle načítaná karta.",
                TextDetail = "Vašu kartu sa nepodarilo vyhľadať.\nPokúste sa identifikovať ešte raz.", TextBtnOk = "", TextBtnCancel = "Pokračovať" }); } else {
                OnShowText(new ShowTextEventArgs() { Message = "Neznáma, alebo zle načítaná karta.",
                TextType = TraceEventType.Warning }); }
                e.SubscribeResult = DataTransfer.Classes.Data.SubscribeCodeOperationResultType.SubscribeUnknownCard;
                GlobalMidelin.OnPlaySound(SoundType.ReadingError);
            } else {
                // A user outside the dat_nast to dat_ukonc range is refused and reported with the
                // same result as an unknown card.
                if (DateTime.Now.Date < user.dat_nast || DateTime.Now.Date > user.dat_ukonc) {
                if (Manager.Manager.Config.EatConfig.ShowWelcomeScreenAfterLogin) {
                OnShowMessage(new ShowMessageEventArgs() { MsgType = MessageBoxIcon.Warning, Timeout = 5000, AnswerMethod = null, 
                DefaultDialogResult = System.Windows.Forms.DialogResult.No, TextTitle = "Vyradený užívateľ.",
                TextDetail = "Prepáčte, ale nie ste zaradený v evidencii.", TextBtnOk = "", TextBtnCancel = "Pokračovať" }); } else {
                OnShowText(new ShowTextEventArgs() { Message = "Vyradený užívateľ.",
                TextType = TraceEventType.Warning }); }
                e.SubscribeResult = DataTransfer.Classes.Data.SubscribeCodeOperationResultType.SubscribeUnknownCard;
                GlobalMidelin.OnPlaySound(SoundType.ReadingError);
                return; }

                // A different user replaces the current one without LogoutUser, so that user's
                // basket is dropped here.
                if (LogedUser != null && LogedUser.strav_id != user.strav_id &&  EatChanges.Count > 0) {
                EatChanges.Clear(); }

                EventStopwatch.AddEvent("MidelinSubscribe user init");                
                
                MidelinDataContext ndc = new MidelinDataContext();

                // The terminal, web state and toolbar switch to the new user before any basket
                // work, so later steps see LogedUser set.
                LogedUser = user;
                if (LogedUser != null) {
                    e.Card = new Data.Card() { Id = LogedUser.strav_id };
                e.SubscribeResult = DataTransfer.Classes.Data.SubscribeCodeOperationResultType.SubscribeKnownCard;
                }
                GlobalEP.WebState = WebState.LogedToEatTerminal;
                Manager.Manager.MainWindow.SetToolbarUpText(ToolBarButton.Type.EatOrdering, "Odhlásiť");
                
                ea.Loged = true;
                if (Manager.Manager.Config.EatConfig.ShowUserName) {
                ea.FullName = user.FullName.Trim(); } else {
                ea.FullName = "Prihlásený"; }
                ea.DispKredit = user.DispCredit;
                ea.UserId = user.cislo.Trim();

                LogedUser.Code = e.Code;

                Boolean disabledNormalLogin = false;
                // Users flagged neprihlas may not order. Their basket is handled in the else
                // branch at the end.
                if (!user.neprihlas) {
                if (Manager.Manager.Config.EatConfig.AllowFastOrdering) {
            
                // Fast ordering: the user's stored order rows for the days and kinds in the
                // anonymous basket are loaded. Any row with mn_obj above 0 sets
                // disabledNormalLogin, which later selects the warning that earlier orders were
                // cancelled.
                var data = ndc.Jed_jedvyds.Where(x => user.strav_id == x.strav_id && 
                        GlobalMidelin.EatChanges.Select(y => y.Day.Date).Contains(x.den) &&
                        GlobalMidelin.EatChanges.Select(y => y.KindId).Contains(x.druh_id));

                List<Jed_jedvyd> jedvyd = data.ToList();
                foreach (Jed_jedvyd item in jedvyd) {
                if (item.mn_obj > 0) { disabledNormalLogin = true; }
                Boolean exists = GlobalMidelin.EatChanges.Any(x => x.Day == item.Jed_jedla.den
                    && x.KindId == item.Jed_jedla.druh_id && x.MenuNo == item.Jed_jedla.poradie);

                // Stored orders not already in the basket are added with Quantity 0. They go to
                // addorder with zero quantity, which the success text reports as cancelled earlier
                // orders.
                if (!exists) {
                    EatChange nf = new EatChange() { 
                        Day = item.den.Date, KindId = item.druh_id,
                        MenuNo = item.Jed_jedla.poradie, JedJedlo = item.Jed_jedla, 
                        OldQuantity = (item.Jed_jedla.OldQuantity != null) ? item.Jed_jedla.OldQuantity.Value : 0, Quantity = 0 };
                    GlobalMidelin.EatChanges.Add(nf);
                } } }

                // GetPrices fills FoodPrice and OldQuantity on the same Jed_jedla objects that the
                // basket entries reference.
                List<Jed_jedla> jedla = EatChanges.Select(x => x.JedJedlo).ToList();
                GetPrices(jedla, false);

                EventStopwatch.AddEvent("MidelinSubscribe 4");

                // OldQuantity becomes the stored quantity, or 0 when there is none. Without fast
                // ordering a requested quantity is added to it: a basket Quantity of 1 with 2
                // already stored becomes 3. Zero stays zero.
                foreach (EatChange item in EatChanges) {
                    item.OldQuantity = jedla.Where(x => x == item.JedJedlo && x.OldQuantity.HasValue).Select(x => x.OldQuantity.Value).FirstOrDefault();
                    if (!Manager.Manager.Config.EatConfig.AllowFastOrdering) {
                        item.Quantity = (item.Quantity == 0) ? 0 : item.Quantity + item.OldQuantity;
                    }
                }

                // Now that the user is known, each entry is checked for price, daily maximum and
                // day lock.
                foreach (EatChange item in EatChanges) {
                    CheckEatChange(item);
                }

                // A successful submission raises CodeSubscribe and returns before the FoodChanged
                // and ShowedFoodsChanged calls below. A refused or failed one falls through with
                // the user still logged in.
                if (EatChanges.Count > 0) {
                    if (CheckAndMakeOrders(disabledNormalLogin)) {
                        if (CodeSubscribe != null) {
                            CodeSubscribe(null, ea);
                        }
                        return;
                    }
                } else {
                    if (Manager.Manager.Config.EatConfig.ShowWelcomeScreenAfterLogin) {
                        String welcomeText = Manager.Manager.Config.EatConfig.ShowUserName ? "meno: " + user.FullName.Trim() + "\n" : "";
                        welcomeText += Manager.Manager.Config.EatConfig.ShowUserId ? "os.č.: " + user.cislo.Trim() + "\n" : "";
                        // The credit line is omitted when ShowUserCredit is off,
                        // ShowOnlyHowManyFoodCanOrder is on, or the credit is unknown.
                        welcomeText += (!Manager.Manager.Config.EatConfig.ShowUserCredit || Manager.Manager.Config.EatConfig.ShowOnlyHowManyFoodCanOrder ||
                            !user.DispCredit.HasValue) ? "" : "kredit: " + user.DispCredit.Value.ToString() + " €";
                        OnShowMessage(new ShowMessageEventArgs() { MsgType = MessageBoxIcon.Information, Timeout = 5000, AnswerMethod = null,
                        DefaultDialogResult = System.Windows.Forms.DialogResult.No, TextTitle = "Vítame Vás.\nUžívateľ prihlásený",
                        TextDetail = welcomeText, TextBtnOk = "", TextBtnCancel = "Pokračovať" });
                    }
                    OnPlaySound(SoundType.ReadingOk);
                }
                } else {
                // A neprihlas user keeps the login, but any anonymous basket is discarded and
                // views are refreshed. The error sound signals that ordering is not allowed.
                if (EatChanges.Count > 0) {
                EatChanges.Clear();
                RefreshKinds(null); }
                OnPlaySound(SoundType.ReadingError); }

            EventStopwatch.AddEvent("MidelinSubscribe 5");

            // Reached after logins that did not submit a basket. Views learn about the new user
            // and redraw all foods.
            if (CodeSubscribe != null) {
                CodeSubscribe(null, ea);
            }
            if (GlobalMidelin.FoodChanged != null) {
                GlobalMidelin.FoodChanged(null, null);
            }

            EventStopwatch.AddEvent("MidelinSubscribe 5.1");

            if (GlobalMidelin.showedFoodsChanged != null) {
                GlobalMidelin.showedFoodsChanged(null);
            }

            EventStopwatch.AddEvent("MidelinSubscribe 5.2");
            }
            } catch (ConnectionLostException ex) { 
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri odsnímaní stravníka nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.OnCodeSubscribe, ex));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        public static void CheckEatChange(EatChange eatChange) {
            // Entries are only validated against a logged-in user. Without one they keep their
            // current state.
            if (LogedUser == null) { return; }
            // A known price of exactly 0 means this user may not order the food. A null price
            // skips this rule.
            if (eatChange.UnitPrice == 0 && eatChange.UnitPrice != null) {
            eatChange.CanOrderThis = false;
            eatChange.ErrorMsg = "Nemáte oprávnenie objednávať toto jedlo."; return; }
            // Daily limit: basket changes for the same kind and day plus the user's stored count
            // must not exceed mn_max. With mn_max 2, one stored order and an entry raised from 1
            // to 3, the total is 1 + 2 = 3, so it is refused. Entries whose Quantity is still null
            // add nothing, since Sum skips nulls.
            if (eatChange.Quantity > 0) {
                Int32? countG = EatChanges
                .Where(x => x.KindId == eatChange.KindId && x.Day == eatChange.Day)
                .Sum(x => x.Quantity - x.OldQuantity);

                countG = countG + LogedUser.GetSumOrdersCount(eatChange.KindId, eatChange.Day);
                if (countG.GetValueOrDefault() > LogedUser.mn_max) {
                eatChange.CanOrderThis = false;
                eatChange.ErrorMsg = "Prekročené maximálne povolené objednávané množstvo (" + 
                LogedUser.mn_max.ToString() + ").";
                return;
                }
            }
            EventStopwatch.AddEvent("IsDayLocked from 1");
            // Reached only when price and limit pass. The day lock decides the final CanOrderThis.
            eatChange.CanOrderThis = !IsDayLocked(eatChange.Day, null);
            if (eatChange.CanOrderThis == false) {
            eatChange.ErrorMsg = "V tento deň nemôžete objednávať (deň zamknutý)."; }
        }

        public static Boolean CheckMinUserCredit() {
            Boolean minCreditReached = false;

            if (LogedUser != null) {
            if (LogedUser.min_kred <= -9999) { minCreditReached = false; }
            // Credit after the basket is rounded to cents, away from zero. With credit 5.00,
            // basket 6.20 and min_kred -1.00, the result -1.20 is below the minimum and blocks the
            // order.
            if (Math.Round(LogedUser.DispCredit.Value - EatChanges.Sum(y => y.ItemPrice), 2,
                MidpointRounding.AwayFromZero) < LogedUser.min_kred) { minCreditReached = true; } }

            return minCreditReached;
        }

        /// <summary>
        /// Vykona kontrolu zmien v obejdavkach a odosle ich.
        /// </summary>
        public static Boolean CheckAndMakeOrders(Boolean showWarningIfAnyBeforeChangesWasDeleted) {
            // Submits the basket: it re-validates, checks credit, queues each change in the tool,
            // saves them unless in test mode, empties the tool's queue, then logs out or asks
            // whether to stay, depending on StayLogonAfterAddOrders.
            Boolean retVal = false;
            try {
            EventStopwatch.AddEvent("Save orders");
            
            // Entries for days before the closest open day are checked again, since such a day may
            // have locked while the basket waited.
            IEnumerable<EatChange> oldDays = EatChanges.Where(x => x.Day < GetClosestDay());
            if ( oldDays != null) {
                foreach (EatChange item in oldDays.ToList()) {
                    CheckEatChange(item);
                }
            }

            // Any refused entry blocks the whole submission. Nothing is sent, and the dialog lets
            // the user edit or drop the basket through ContinueOrClearOrders.
            if (EatChanges.Any(x => x.CanOrderThis == false)) {
                    OnShowMessage(new ShowMessageEventArgs() { MsgType = MessageBoxIcon.Warning, Timeout = 20000,
                    AnswerMethod = ContinueOrClearOrders, DefaultDialogResult= System.Windows.Forms.DialogResult.No,
                    TextTitle = "Nie je možné\nobjednať jedlá!", TextDetail = "Niektoré jedlá nie je možné objednať," +
                    "\npretože nespĺňajú požiadavky.\nUpravte objednávky v košíku\na pokúste sa ich znovu potvrdiť.", TextBtnOk="Upraviť košík",
                    TextBtnCancel = "Zrušiť košík" });
                OnPlaySound(SoundType.ReadingError);
                return false; }

            if (CheckMinUserCredit()) {
                    OnShowMessage(new ShowMessageEventArgs() { MsgType = MessageBoxIcon.Warning, Timeout = 20000,
                    AnswerMethod = ContinueOrClearOrders, DefaultDialogResult= System.Windows.Forms.DialogResult.No,
                    TextTitle = "Nie je možné\nobjednať jedlá!", TextDetail = "Niektoré jedlá nie je možné objednať," +
                    "\npretože Váš kredit by klesol pod minimálnu" +
                    "\nhodnotu. Upravte objednávky v košíku\na pokúste sa ich znovu potvrdiť.", TextBtnOk = "Upraviť košík",
                    TextBtnCancel = "Zrušiť košík" });
                OnPlaySound(SoundType.ReadingError);
                return false; }

            // Without a logged-in user nothing is sent and the method returns false without a
            // message.
            if (LogedUser != null) {
                foreach (EatChange change in EatChanges) {
                // Each change is queued by kind, day, menu number and absolute quantity. The first
                // non-empty or null response throws, later changes are not queued, and the catch
                // empties the queue.
                Object resp = JedalenTools.addorder(change.KindId, change.Day, change.JedJedlo.poradie, change.Quantity);
                if (resp == null) { throw new Exception("Pridávanie objednávky zlyhalo. Vratená odpoveď: null"); }
                if (resp != null && resp.ToString().Length > 0) {
                    throw new Exception("Pridávanie objednávky zlyhalo. Vratená odpoveď: " + resp.ToString()); }
                }

                // In TestMode the queue is never saved, so clearorders below discards the queued
                // orders.
                if (!Manager.Manager.Config.EatConfig.TestMode) {
                    CYNELIXDatabase.DeleteCache();

                    Object resp = JedalenTools.saveorders(LogedUser.strav_id);
                    if (resp == null) { throw new Exception("Ukladanie objednávok zlyhalo. Vratená odpoveď: null"); }
                    if (resp != null && resp.ToString().Length > 0) {
                        throw new Exception("Ukladanie objednávok zlyhalo. Vratená odpoveď: " + resp.ToString());
                    }
                }

                // The COM queue is emptied here, and also after a failing addorder or saveorders
                // (catch below), so the next confirm does not send those entries again.
                Object resp2 = JedalenTools.clearorders();
                if (resp2 == null) { throw new Exception("Mazanie objednávky zo zásobníka po objednaní zlyhalo. Vratená odpoveď: null"); }
                if (resp2 != null && resp2.ToString().Length > 0) {
                    throw new Exception("Mazanie objednávky zo zásobníka po objednaní zlyhalo. Vratená odpoveď: " + resp2.ToString());
                }

                retVal = true;
                // Automatic logout path. The warning about cancelled earlier orders survives only
                // if FastOrderingWarningChangeOrders is enabled.
                if (!Manager.Manager.Config.EatConfig.StayLogonAfterAddOrders) {
                    if (!Manager.Manager.Config.EatConfig.FastOrderingWarningChangeOrders) {
                    showWarningIfAnyBeforeChangesWasDeleted = false;}

                // Logs out and empties the basket before the confirmation is shown.
                RefreshEatPanel(true, true, false);
                ShowTextEventArgs ea = new ShowTextEventArgs() { 
                Message = "Objednanie úspešné. Zároveň ste boli odhlásený.",
                TextType = TraceEventType.Warning };

                // The warning variant of the text stays up for 6000 ms.
                if (showWarningIfAnyBeforeChangesWasDeleted) {
                    ea.Message = "Objednanie úspešné. Zároveň ste boli odhlásený. Predchádzajúce objednávky daného dňa zrušené.";
                    ea.Time = 6000;
                }
                OnShowText(ea);
                OnPlaySound(SoundType.ReadingOk);
                // The optional modal confirmation uses orange detail text and a longer timeout
                // when earlier orders were cancelled.
                if (Manager.Manager.Config.EatConfig.ShowModalBoxOrderedSuccess) {
                        String textDetail = "Objednanie bolo úspešné. Zároveň ste boli odhlásený.";
                        if (showWarningIfAnyBeforeChangesWasDeleted) {
                            textDetail = "Predchádzajúce objednávky stravy na daný deň boli zrušené.";
                        }

                        ShowMessageEventArgs ee = new ShowMessageEventArgs() {
                            DefaultDialogResult = System.Windows.Forms.DialogResult.OK,
                            MsgType = MessageBoxIcon.Information, Timeout = 
                            (!showWarningIfAnyBeforeChangesWasDeleted) ? 4000 : 6000, ModalWindow = true,
                            TextBtnOk = "OK", TextBtnCancel = "", TextDetail = textDetail, TextTitle = "Objednanie úspešné     " };
                        if (showWarningIfAnyBeforeChangesWasDeleted) {
                            ee.TextDetailColor = System.Drawing.Color.FromArgb(255, 106, 0);
                        }
                        OnShowMessage(ee);
                } } else {

                // Reached only when StayLogonAfterAddOrders is true, so every conditional here
                // picks the question form. DefaultDialogResult No matches the logout branch of
                // StayLogonOrLogout, and the basket stays as it is until the answer arrives.
                OnShowMessage(new ShowMessageEventArgs() { MsgType = (false || Manager.Manager.Config.EatConfig.StayLogonAfterAddOrders) ? MessageBoxIcon.Question : MessageBoxIcon.Information, Timeout = 10000,
                    AnswerMethod = StayLogonOrLogout, DefaultDialogResult = System.Windows.Forms.DialogResult.No,
                    TextTitle = (false || Manager.Manager.Config.EatConfig.StayLogonAfterAddOrders) ? "Jedlá objednané.\nOdhlásiť užívateľa?" : "Jedlá boli úspešne objednané.",
                    TextDetail = "Všetky jedlá boli úspešne objednané\na zároveň budete odhlásený." +
                    "\nDakujeme za použitie objednávacieho terminálu\na prajeme Dobrú chuť.",
                    TextBtnOk = (false || Manager.Manager.Config.EatConfig.StayLogonAfterAddOrders) ? "Neodhlasovať" : "", TextBtnCancel = (false || Manager.Manager.Config.EatConfig.StayLogonAfterAddOrders) ? "Odhlásiť" : "Pokračovať" });

                OnPlaySound(SoundType.ReadingOk); 
                } }

            } catch (Exception ex) {
            // Any failure, including a tool error or a null credit, returns false and queues a
            // CheckAndMakeOrders message. The response of clearorders is not checked here.
            retVal = false;
            JedalenTools.clearorders();
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri objednávaní jedál nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.CheckAndMakeOrders, ex)); } finally {
            EventStopwatch.AddEvent("Save orders end"); }

            Manager.Manager.MManS.ShowErrorMessages();
            return retVal;
        }

        /// <summary>
        /// No keeps the user, empties the basket and redraws. Yes opens the basket view for
        /// editing. Other results do nothing.
        /// </summary>
        public static void ContinueOrClearOrders(DialogResult dr) {
            if (dr == System.Windows.Forms.DialogResult.No)
            {
                RefreshEatPanel(false, true, false);return;
            }
            else if (dr == System.Windows.Forms.DialogResult.Yes)
            {
                OnShowEatControl(EatControlPanelMode.Basket); return;
            }
        }

        /// <summary>
        /// Spyta sa userovi ci sa ma odhlasit a zavola prislusnu rutinu pre odhlasenie alebo ponechanie prihlaseneho pre dalsie objednavanie stravy.
        /// </summary>
        public static void StayLogonOrLogout(DialogResult dr) {
            // No logs out and shows the default toolbar, and LogoutUser empties the basket. Yes
            // keeps the user, clears the basket and resets the order counts.
            if (dr == System.Windows.Forms.DialogResult.No) {
                RefreshEatPanel(true, false, true);
            } else if (dr == System.Windows.Forms.DialogResult.Yes) {
                RefreshEatPanel(false, true, false);
            }
        }

        /// <summary>
        /// Odhlasi prihlaseneho uzivatela.
        /// </summary>
        public static void LogoutUser(Boolean inviteEvent, Boolean showDefaultToolbarUp, Boolean disableInsensitiveTime) {
            EventStopwatch.AddEvent("Logout user");

            try {
            // Moving the last read time 5 minutes back lets the same card log in again at once, as
            // long as InsensitiveTime is under 300 seconds.
            if (disableInsensitiveTime && Manager.Manager.Config.EatConfig.AutomaticDisableInsensitiveTime) {
                LastCardCodeTime = DateTime.Now.AddMinutes(-5); }                

            // Session cleanup runs only when someone is logged in. The user is cleared before
            // GetClosestDay because day locks are cached and computed per user.
            if (LogedUser != null) {
            CodeSubscribeEventArgs ea = new CodeSubscribeEventArgs();
                ea.Loged = false;
                LogedUser = null;            
                ShowedDay = GetClosestDay();
                EatChanges.Clear();
                GlobalMidelin.RefreshKinds(null);

                GlobalMidelin.DefaultMessage = defaultMessageIdent;

                if (CodeSubscribe != null) {
                    CodeSubscribe(null, ea);
                }
                if (showedFoodsChanged != null) {
                showedFoodsChanged(null); }
            }

            // Raised whenever inviteEvent is true, even if nobody was logged in, and the web state
            // returns to Elementary first.
            if (UserLogouted != null && inviteEvent) {
                GlobalEP.WebState = WebState.Elementary;
                UserLogouted(showDefaultToolbarUp); } }
            finally {
            EventStopwatch.AddEvent("Logout user - end"); }
        }
        #endregion

        #endregion

        #region ADD FOOD

        /// <summary>
        /// Prida jedlo do objednavok.
        /// </summary>
        public static void AddFood(object sender, Jed_jedla jedlo, int quantity) {
            // Applies a relative quantity, usually +1 or -1, to the basket entry for this food. It
            // enforces the neprihlas flag, single-choice kinds, maximum counts and empty-day
            // rules, drops entries that return to their stored quantity, and reports every
            // affected entry through ChangeFoodOrder.
            try {
            EventStopwatch.AddEvent("Add food");

            // Any basket edit makes the logged card readable again immediately, when that option
            // is on.
            if (Manager.Manager.Config.EatConfig.AutomaticDisableInsensitiveTime) {
                LastCardCodeTime = DateTime.Now.AddMinutes(-5); }

            // neprihlas users may view their orders but not change them here.
            if (LogedUser != null && LogedUser.neprihlas) { 
            OnShowText(new ShowTextEventArgs() { Message = "Nemáte oprávnenie samostatne prihlasovať a odhlasovať jedlá!",
            TextType = TraceEventType.Warning });
            return; }


            // A maximum of 1 makes the kind single-choice: adding one menu removes the other menus
            // of the same day and kind from the basket.
            if ( (LogedUser != null && LogedUser.mn_max == 1) || (LogedUser == null && Manager.Manager.Config.EatConfig.MaxOrderedQuantity == 1)) {
            if (quantity == 1) {
                MidelinDataContext ndc = new MidelinDataContext();
                List<EatChange> change2Remove = new List<EatChange>();
                foreach (EatChange ec in EatChanges.Where(x => x.JedJedlo.den == jedlo.den && x.JedJedlo.druh_id == jedlo.druh_id 
                    && x.JedJedlo.poradie != jedlo.poradie)) {
                change2Remove.Add(ec);
                }

                foreach (EatChange ec in change2Remove) {
                EatChanges.Remove(ec);
                }

                if (LogedUser != null) {
                // Loads the user's stored orders for that day and kind, then drops those already
                // cancelled in the basket with Quantity 0.
                var allday = ndc.Jed_jedvyds.Where(x => x.strav_id == LogedUser.strav_id &&
                    x.den == jedlo.den && x.druh_id == jedlo.druh_id && x.mn_obj > 0);
                List<Jed_jedvyd> lallday = allday.ToList();
                if (lallday != null && lallday.Count > 0) {
                foreach (EatChange item in EatChanges) {
                Jed_jedvyd t = lallday.Where(x => x.Jed_jedla.den == item.JedJedlo.den
                    && x.Jed_jedla.druh_id == item.JedJedlo.druh_id
                    && x.Jed_jedla.poradie == item.JedJedlo.poradie
                    && item.Quantity == 0).FirstOrDefault();
                if (t != null) { lallday.Remove(t); }
                }}

                // Remaining stored orders get a cancelling entry with Quantity 0, or an existing
                // entry is set to 0. Choosing menu B on a day with menu A ordered therefore queues
                // A's cancellation together with B.
                if (lallday != null && lallday.Count > 0) {
                foreach (Jed_jedvyd item in lallday) {
                EatChange f = GlobalMidelin.EatChanges.Where(x => x.JedJedlo.den == item.Jed_jedla.den 
                    && x.JedJedlo.druh_id == item.Jed_jedla.druh_id
                    && x.JedJedlo.poradie == item.Jed_jedla.poradie).FirstOrDefault();

                if (f == null) {
                    // Cancelling on a day without a menu list is refused unless
                    // AllowDeorderingEmptyDays allows it.
                    if (!Manager.Manager.Config.EatConfig.AllowDeorderingEmptyDays) {
                    if (item.Jed_jedla.jedlist_id == null) {
                        OnShowText(new ShowTextEventArgs() { Message = "Nie je možné odhlasovať jedlo na deň bez jedálneho lístka.",
                        TextType = TraceEventType.Warning });
                        return;
                    } }

                    // The cancelling entry borrows the chosen food's price, so price-based checks
                    // treat it like the replacement.
                    item.Jed_jedla.FoodPrice = jedlo.FoodPrice;

                    EatChange nf = new EatChange() { 
                        Day = item.Jed_jedla.den.Date, KindId = item.Jed_jedla.druh_id,
                        MenuNo = item.Jed_jedla.poradie, JedJedlo = item.Jed_jedla, 
                        OldQuantity = item.mn_obj, Quantity = 0 };
                    GlobalMidelin.EatChanges.Add(nf);
                } else { 
                    f.Quantity=0;
                }
                } }
                } 

                // Changes to the basket may make earlier refused entries valid, so they are
                // checked again.
                foreach (EatChange change in EatChanges) {
                if (change.CanOrderThis == false) { CheckEatChange(change); }
                }

                GlobalMidelin.RefreshShowedFoods(sender);
            } }

            // At most one entry exists per day, kind and menu. A new one starts with Quantity
            // null, which later steps treat as untouched and remove on refusal.
            EatChange newChange = EatChanges.Where(x => x.Day.Date == jedlo.den.Date &&
            x.KindId == jedlo.druh_id && x.MenuNo == jedlo.poradie).FirstOrDefault();

            if (newChange == null) {
            newChange = new EatChange() { Day = jedlo.den.Date, KindId = jedlo.druh_id, MenuNo = jedlo.poradie,
                JedJedlo = jedlo, OldQuantity = (jedlo.OldQuantity != null) ? jedlo.OldQuantity.Value : 0 };
            EatChanges.Add(newChange);
            }

            // Paid food for a logged-in user: stored count, basket delta and this addition must
            // not exceed mn_max. With mn_max 1 and one stored order, 1 + 0 + 1 = 2 is refused.
            if (LogedUser != null && quantity > 0 && newChange.UnitPrice > 0) {
            Int32? countG = EatChanges
                .Where(x => x.KindId == jedlo.druh_id && x.Day == jedlo.den)
                .Sum(x => x.Quantity - x.OldQuantity);

            countG = countG + LogedUser.GetSumOrdersCount(newChange.KindId, newChange.Day) + quantity;

            if (countG.GetValueOrDefault() > LogedUser.mn_max) { 
            OnShowText(new ShowTextEventArgs() { 
            Message = "Nie je možné objednať jedlo. Prekročili by ste maximálny objednaný počet.",
            TextType = TraceEventType.Warning});
            if (newChange.Quantity == null) { EatChanges.Remove(newChange); } return; } }

            // The anonymous limit comes from MaxOrderedQuantity and counts only basket deltas plus
            // this addition.
            if (LogedUser == null && quantity > 0) {
            Int32? count = EatChanges.Where(x => x.KindId == jedlo.druh_id && 
                    x.Day == jedlo.den).Sum(x => x.Quantity - x.OldQuantity) + quantity;

            if ( count != null && count >  Manager.Manager.Config.EatConfig.MaxOrderedQuantity) {
                OnShowText(new ShowTextEventArgs() { 
                Message = "Nie je možné objednať jedlo. Prekročili by ste maximálny objednaný počet.",
                TextType = TraceEventType.Warning});
                if (newChange.Quantity == null) { EatChanges.Remove(newChange); } return; }
            }

            // Ordering on a day without a menu list, a null or 0 jedlist_id: a new entry is
            // removed with a warning, an entry at its stored quantity is dropped, and an entry
            // lowered earlier may still be raised back.
            if (!Manager.Manager.Config.EatConfig.AllowOrderingEmptyDays && quantity > 0) {
            if ((newChange.JedJedlo.jedlist_id == null || newChange.JedJedlo.jedlist_id == 0)
                && (newChange.Quantity == null || newChange.Quantity + quantity > 0)) {
            if (newChange.Quantity != null) {
            if (newChange.Quantity == newChange.OldQuantity) {
            EatChanges.Remove(newChange);
            ChangeFoodOrder(sender, newChange, jedlo); return; }
            } else {
            EatChanges.Remove(newChange);
            OnShowText(new ShowTextEventArgs() { Message = "Nie je možné prihlasovať jedlo na deň bez jedálneho lístka.",
            TextType = TraceEventType.Warning});
            return; }
            }
            }

            // Cancelling a food on a day without a menu list is refused when the entry is new.
            if (!Manager.Manager.Config.EatConfig.AllowDeorderingEmptyDays && quantity < 0) {
            if ((newChange.JedJedlo.jedlist_id == null || newChange.JedJedlo.jedlist_id == 0) && newChange.Quantity == null) {
            OnShowText(new ShowTextEventArgs() { Message = "Nie je možné odhlasovať jedlo na deň bez jedálneho lístka.",
            TextType = TraceEventType.Warning});
            if (newChange.Quantity == null) { EatChanges.Remove(newChange); }
            return; }
            }

            // A new entry gets the stored quantity plus the change, floored at 0: stored 1 with -1
            // gives 0, a cancellation; stored 0 with -1 also gives 0.
            if (newChange.Quantity == null) {
            if (newChange.OldQuantity + quantity < 0) {
            newChange.Quantity = 0; } else { newChange.Quantity = quantity + newChange.OldQuantity; }
            } else if (newChange.Quantity + quantity < 0) {
            // Going below zero restores the stored quantity. For paid food a restore that would
            // exceed mn_max is refused first.
            if (LogedUser != null && newChange.UnitPrice > 0) {                
            Int32? countG = EatChanges
                .Where(x => x.KindId == jedlo.druh_id && x.Day == jedlo.den)
                .Sum(x => x.Quantity - x.OldQuantity);

            countG = countG + LogedUser.GetSumOrdersCount(newChange.KindId, newChange.Day) + newChange.OldQuantity;

            if (countG > LogedUser.mn_max) { 
            OnShowText(new ShowTextEventArgs() { 
            Message = "Nie je možné zrušiť objednávku jedla. Prekročili by ste maximálny objednaný počet.",
            TextType = TraceEventType.Warning});
            return; } }

            // Setting both values to 99 makes them equal with a non-zero stored value, so the
            // cleanup step below removes the entry and the food returns to its stored state.
            newChange.OldQuantity = 99; newChange.Quantity = 99;
            } else {
            // Anonymous orders are capped, not refused: Quantity 2 plus 1 with MaxOrderedQuantity
            // 2 stays at 2.
            if (LogedUser == null && newChange.Quantity + quantity > Manager.Manager.Config.EatConfig.MaxOrderedQuantity) {
            newChange.Quantity = Manager.Manager.Config.EatConfig.MaxOrderedQuantity; } else {
            newChange.Quantity += quantity;
            // With either empty-day rule active, an entry back at its stored quantity is removed
            // at once and views are notified.
            if (Manager.Manager.Config.EatConfig.AllowDeorderingEmptyDays == false || 
                Manager.Manager.Config.EatConfig.AllowOrderingEmptyDays == false) {
            if (newChange.Quantity == newChange.OldQuantity) {                
            EatChanges.Remove(newChange);
            ChangeFoodOrder(sender, newChange, jedlo);
            }}
            }
            }

            // Removes entries on the same day that match their stored quantity, except those whose
            // stored value is unknown and zero. For a user it also removes refused zero-priced
            // entries at zero quantity, resetting CanOrderThis first.
            List<EatChange> toClear = EatChanges.Where(x => (x.OldQuantity == x.Quantity && !(x.JedJedlo.OldQuantity == null && x.OldQuantity == 0) && x.Day == newChange.Day) ||
                (LogedUser != null && x.ItemPrice == 0 && x.OldQuantity == x.Quantity && x.OldQuantity == 0 && x.Day == newChange.Day && !x.CanOrderThis)
                ).ToList();
            if (toClear != null && toClear.Count > 0) {
                foreach (EatChange t in toClear) {
                t.CanOrderThis = true;
                EatChanges.Remove(t);
                ChangeFoodOrder(sender, t, t.JedJedlo);
                if (ShowedEatControlPanel == EatControlPanelMode.Basket) {
                if (showedFoodsChanged != null) { GlobalMidelin.RefreshShowedFoods(sender); } } }
            }

            // For a user, additions and previously refused entries are validated again. If
            // validity flips, views are told at once.
            if (LogedUser != null) {
            Boolean canOrderedWas = newChange.CanOrderThis;
            if (quantity > 0 || (newChange.CanOrderThis == false)) {
            newChange.CanOrderThis = true;
            if (!(newChange.ItemPrice == 0 && (newChange.Quantity == 0 && 
                newChange.Quantity == newChange.OldQuantity))) {                
            CheckEatChange(newChange);
            }
            if (canOrderedWas != newChange.CanOrderThis) {
                ChangeFoodOrder(sender, newChange, jedlo); } }

            // && binds tighter than ||, so this runs for any removal, or when the entry stayed
            // valid. While the total is within mn_max, refused entries are checked again because
            // the change may have made them valid.
            if (quantity < 0 || (canOrderedWas == newChange.CanOrderThis)
                && (newChange.CanOrderThis == true)) {
            Int32? count1 = EatChanges.Where(x => x.KindId == newChange.KindId && 
                x.Day == newChange.Day).Sum(x => x.Quantity - x.OldQuantity);

            Int32? countG = count1 + LogedUser.GetSumOrdersCount(newChange.KindId, newChange.Day);

            if (countG <= LogedUser.mn_max) {
                foreach (EatChange itemWarning in EatChanges) {
                if (itemWarning.CanOrderThis == false) {
                Boolean couldOrderBefore = itemWarning.CanOrderThis;
                CheckEatChange(itemWarning);
                if (couldOrderBefore != itemWarning.CanOrderThis) {
                    ChangeFoodOrder(sender, itemWarning, itemWarning.JedJedlo);
                } } } }
            } }
            // The final notification for the edited entry, sent even if earlier steps already
            // notified.
            ChangeFoodOrder(sender, newChange, jedlo);
            return;
            } catch (ConnectionLostException ex) { 
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri pridávaní jedla do objednávok nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.AddFood, ex));
            } finally {
            EventStopwatch.AddEvent("Add food - end");}

            Manager.Manager.MManS.ShowErrorMessages();
        }

        public static void SetFood(object sender, Jed_jedla jedlo, int quantity) {
            // Sets an absolute quantity with no limit, price, lock or empty-day checks, creating
            // the entry if needed. Only the ChangeFoodOrder notification follows.
            try {
            EatChange newChange = EatChanges.Where(x => x.Day.Date == jedlo.den.Date &&
            x.KindId == jedlo.druh_id && x.MenuNo == jedlo.poradie).FirstOrDefault();

            if (newChange == null) {
            newChange = new EatChange() { Day = jedlo.den.Date, KindId = jedlo.druh_id, MenuNo = jedlo.poradie,
                JedJedlo = jedlo, OldQuantity = (jedlo.OldQuantity != null) ? jedlo.OldQuantity.Value : 0 };
            EatChanges.Add(newChange);
            }


            // Overwrites any earlier value, including the null that marks a new entry.
            newChange.Quantity = quantity;

            ChangeFoodOrder(sender, newChange, jedlo);

            }
            catch (Exception ex)
            {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri pridávaní jedla do objednávok (s nastavením množstva) nastala neočakávaná chyba (" + ex.Message +
            ").", TraceEventType.Error, ErrorType.AddFood, ex));
            }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        public static void SetQuantityWholeKind(object sender, List<Jed_jedla> jedla, int quantity, DateTime day) {
            // Each food is set separately, so each call queues and shows its own errors.
            foreach (Jed_jedla j in jedla) {
            GlobalMidelin.SetFood(sender, j, quantity);
            }
        }

        #endregion
        #region RELOAD KINDS

        /// <summary>
        /// Spusti udalost ze sa pre dane sa zmenili jedla.
        /// </summary>
        /// <param name="sender"></param>
        public static void RefreshKinds(Object sender) {
            // A null FoodChangedEventArgs tells handlers to refresh every food rather than one
            // entry.
            ReStartTimerIdleness();
            if (FoodChanged != null) {
            FoodChanged(sender, null); }
        }

        /// <summary>
        /// Restarts the idle timer, then reports one changed entry together with its food.
        /// </summary>
        public static void ChangeFoodOrder(Object sender, EatChange change, Jed_jedla jedlo) {
            ReStartTimerIdleness();
            if (FoodChanged != null) {
                FoodChanged(sender, new FoodChangedEventArgs() { EatChange = change, Jedlo = jedlo });
            }
        }

        #endregion

        #region GET PRICES

        /// <summary>
        /// Zisti ceny jedl obsiahnutych v zozname jedal.
        /// </summary>
        public static void GetPrices(List<Jed_jedla> jedla, Boolean deleteFoodWithoutPrice) {
            try {
            EventStopwatch.AddEvent("Get price");

            MidelinDataContext ndc = new MidelinDataContext();
            // Nothing is priced without foods, a logged-in user or an initialized tool. The early
            // return skips the error display below.
            if (jedla == null || jedla.Count == 0 || LogedUser == null || !isInitializedJedalenTools) {
            return; }

            // One query covers the whole date range and every kind in the list, loaded once so the
            // loop does no further database reads.
            DateTime maxDate = jedla.Select(x => x.den).Max();
            DateTime minDate = jedla.Select(x => x.den).Min();

            EventStopwatch.AddEvent("Get price 1");
            
            var jedvyd = ndc.Jed_jedvyds.Where(x => x.strav_id == LogedUser.strav_id
                    && (x.den >= minDate && x.den <= maxDate) && 
                    jedla.Select(y => y.druh_id).Distinct().ToList().Contains(x.druh_id));
                
            List<Jed_jedvyd> jedvydList = jedvyd.ToList(); 

            foreach (Jed_jedla item in jedla) {
            EventStopwatch.AddEvent("Get price 2 {0}{1}", item.druh_id, item.poradie);
            // Price is asked per kind, day and user. A null or empty response throws and ends the
            // loop, and prices already set stay in place.
            Object resp = JedalenTools.getnormprice(item.druh_id, item.den, LogedUser.strav_id);
            if (resp == null || resp.ToString().Length == 0) {
            if (resp == null) { throw new Exception("Pri zisťovaní ceny jedla nastala chyba (Vrátená odpoveď je null)."); }
            if (resp != null && resp.ToString().Length == 0) { throw new Exception("Pri zisťovaní ceny jedla nastala chyba (Vrátená odpoveď je prázdna)."); }
            } else {
            // The response goes through ConvertType, so both "3.40" and "3,40" parse. An
            // unconvertible response leaves FoodPrice unchanged.
            Decimal? val = (Decimal?)GlobalMidelin.ConvertType(resp, typeof(Decimal), null);
            if (val.HasValue) { item.FoodPrice = val.Value; } }

            EventStopwatch.AddEvent("Get price 3");

            // The stored quantity comes from the matching order row. Foods without one keep their
            // previous OldQuantity, which callers read as 0 when it is null.
            Jed_jedvyd v = jedvydList.Where(x => x.den == item.den && x.druh_id == item.druh_id
            && x.Jed_jedla.poradie == item.poradie).FirstOrDefault();

            if (v != null) {
            item.OldQuantity = new Int32?(v.mn_obj);
            LogedUser.GetSumOrdersCount(item.druh_id, item.den);
            EventStopwatch.AddEvent("Get price 4");
            }
            }

            // The caller's list is changed in place: foods priced 0 are removed.
            if (deleteFoodWithoutPrice) {
            jedla.RemoveAll(x => x.FoodPrice == 0);
            }
            EventStopwatch.AddEvent("Get price 5");

            // An emptied list gives a maximum price of 0.
            LogedUser.MaxFoodPrice = (jedla.Count > 0) ? jedla.Max(x => x.FoodPrice) : 0;
            } catch (ConnectionLostException ex) { 
            } catch (Exception ex) {
            Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
            Manager.Manager.MManS.messageCollection.AddMessage(new Message(
            "Pri zisťovaní ceny jedla nastala neočakávaná chyba." + 
            "(" + ex.Message + ")." , TraceEventType.Error, ErrorType.GetPrices, ex));
            } finally {
            EventStopwatch.AddEvent("Get price end"); }

            Manager.Manager.MManS.ShowErrorMessages();
        }

        #endregion

        public static DateTime GetClosestDay() {
            return GetClosestDay(DateTime.Now);
        }

        public static DateTime GetClosestDay(DateTime testedDay) {
            EventStopwatch.AddEvent("IsDayLocked from 2");
            // Walks forward from the tested day until a day is open. Past 100 days ahead it falls
            // back to now. The result keeps the input's time of day, so callers compare Date.
            while (IsDayLocked(testedDay, null)) {
                testedDay = testedDay.AddDays(1);
                if (testedDay > DateTime.Now.AddDays(100)) { testedDay = DateTime.Now; break; }
            }

            // The timer is created here on first use, so Initialize and the tick handlers can rely
            // on it after any GetClosestDay call.
            if (timerRestartClossestDay == null) { timerRestartClossestDay = new Timer(); }
            EventStopwatch.AddEvent("IsDayLocked from 3");
            // If the chosen day is open and the timer is idle, it is armed to fire at that day's
            // cached cutoff. A cutoff 90 s away gives 90,000 ms; one already passed gives 100 ms.
            if (!IsDayLocked(testedDay, null) && !(timerRestartClossestDay.Enabled)) {
            Nullable<DateTime> dt = CachedClossetDays.Where(x => x.DayDate != null && x.Answer != null && x.DayDate.Value.Date == testedDay.Date).
                Select(x => x.FinishDateTime).FirstOrDefault();

            if (dt != null) {
            Int32 milisecToSleep = (Int32)(dt.Value - DateTime.Now).TotalMilliseconds;
            if (milisecToSleep < 1) { milisecToSleep = 100; }
            timerRestartClossestDay.Interval = milisecToSleep;
            timerRestartClossestDay.Start();
            }
            }

            return testedDay; 
        }        

        public static Boolean IsDayLocked(DateTime dateTime, MidelinDataContext d) {
            try {
                // Cache hits require the same day and the same user, or both anonymous.
                CachedClossetDay cachedDay = CachedClossetDays.Where(x => x.DayDate != null && x.Answer != null && x.DayDate.Value.Date == dateTime.Date && ((x.UserId != null && LogedUser != null && x.UserId.Value == LogedUser.strav_id) ||
                    (LogedUser == null && x.UserId == null))).FirstOrDefault();

                if (cachedDay != null) {
                    // Locked answers are reused without expiry. Open answers are reused until
                    // their FinishDateTime passes, then removed and computed again. An open result
                    // always stores a FinishDateTime, because it requires one.
                    if (cachedDay.Answer.Value == true) {
                        return cachedDay.Answer.Value;
                    } else if (cachedDay.FinishDateTime < DateTime.Now) {
                        CachedClossetDays.Remove(cachedDay);
                    } else {
                        return cachedDay.Answer.Value;
                    }
                }

                Int32? userId = (LogedUser != null) ? (Int32?)LogedUser.strav_id : null;
                // Entries for another user empty the whole cache, and so does a size above 100
                // entries, so answers never mix users.
                if (CachedClossetDays.Any(x => x.UserId != userId)) { CachedClossetDays.Clear(); }
                if (CachedClossetDays.Count > 100) { CachedClossetDays.Clear(); }

                DateTime dayDate = dateTime.Date;
                Int32? userIdToStore = (LogedUser == null) ? (Int32?)null : LogedUser.strav_id;

                Boolean answer = false;
                DateTime? fdt = null;

                Boolean userMakesOrder = true;
                if (d == null) { d = new MidelinDataContext(); }

                // A user's eligibility comes from CanUserMakeOrder. Anonymously, a Jed_jedspecdnis
                // row with den_typ 2 locks the day and is cached without a cutoff, so it stays
                // locked.
                if (LogedUser != null) {
                userMakesOrder = LogedUser.CanUserMakeOrder(dateTime);
                } else {
                    Boolean specDay = d.Jed_jedspecdnis.Any(y => y.den.Date == dateTime.Date && y.den_typ == 2);
                    if (specDay) { answer = true;
                    CachedClossetDays.Add(new CachedClossetDay() {
                    DayDate = dayDate, UserId = userIdToStore, Answer = answer});
                    return true; }
                }

                // An eligible day locks once its cutoff passes. A null cutoff also locks it.
                if (userMakesOrder) {
                fdt = GetFinishDateTime(dateTime);
                if (fdt != null) {
                    if (fdt >= DateTime.Now) { userMakesOrder = true; } else { userMakesOrder = false; }
                } else { userMakesOrder = false; }
                }

                answer = (!userMakesOrder) ? true : false;
                CachedClossetDays.Add(new CachedClossetDay() {
                    DayDate = dayDate, UserId = userIdToStore, Answer = answer, 
                    FinishDateTime = (fdt != null) ?  fdt : null});
                // Errors, including a swallowed ConnectionLostException, fall through to return
                // false, so the day is reported open.
                return (!userMakesOrder) ? true : false; } catch (ConnectionLostException ex) {
                } catch (Exception ex) {
                Manager.Manager.TraceSource.TraceData(TraceEventType.Error, 0, ex);
                Manager.Manager.MManS.messageCollection.AddMessage(new Message(
                "Pri zisťovaní zamknutého dňa nastala neočakávaná chyba (" + ex.Message +
                ").", TraceEventType.Error, ErrorType.DayLocked, ex)); }

            Manager.Manager.MManS.ShowErrorMessages();
            return false;
        }        

        public static DateTime? GetFinishDateTime(DateTime date) {
            // The day name comes from CultureInfo and is passed through ConvertNationalToBasic,
            // then its first letter is capitalised to form the suffix of the setting keys.
            String dayOfWeek = Text.ConvertNationalToBasic(CultureInfo.DateTimeFormat.DayNames[(int)date.DayOfWeek]);
            dayOfWeek = dayOfWeek[0].ToString().ToUpper() + dayOfWeek.Substring(1);

            String finishOrderTime = GlobalMidelin.GlobalSettings.GetValue("Terminal.KoniecObj.Cas." + dayOfWeek);
            Int32? finishBefore = GlobalMidelin.GlobalSettings.GetValueInt("Terminal.KoniecObj.Den." + dayOfWeek);

            // A missing day offset means the cutoff falls on the day itself. An offset of 7
            // returns null, which IsDayLocked treats as locked.
            if ( !finishBefore.HasValue) { finishBefore = 0; }
            if (finishBefore.Value == 7) { return null; }

            // The cutoff is the date minus the offset, at the configured HH:mm time plus ":00":
            // offset 1 with "14:00" gives 14:00:00 on the previous day. A missing or malformed
            // time fails the parse and returns null.
            return ConvertToDateTime(date.AddDays(-finishBefore.Value).ToString("yyyy-MM-ddT") + finishOrderTime + ":00", DateTimeFormat, null);
        }

        #endregion

        #region PREMENNE PRE TOKEN

        /// <summary>
        /// Last accepted card code and read time, used by OnCodeSubscribe to ignore quick repeats.
        /// </summary>
        private static String lastCardCode;
        public static String LastCardCode { get { return lastCardCode; } set { lastCardCode = value; } }

        /// <summary>
        /// Starts at DateTime.MinValue, so the first read of any card passes the repeat check.
        /// LogoutUser and AddFood may move it back five minutes to reopen the window.
        /// </summary>
        private static DateTime lastCardCodeTime;
        public static DateTime LastCardCodeTime { get { return lastCardCodeTime; } set { lastCardCodeTime = value; } }
        #endregion
}
}
