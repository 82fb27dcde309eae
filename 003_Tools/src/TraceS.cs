/*
 * Extends TraceSource with wrappers that hide the base trace methods with new, run them inside a
 * try, and pass any failure to HandleException. HandleException stores the failure in
 * ThrowedException, optionally reports it through EventStream, and throws a wrapping exception
 * only when ThrowException is set. Each wrapper returns true when the base call succeeded and
 * false when a failure was swallowed. A shared static instance named MySource is reachable through
 * Trace. The static CheckEventLogSettings inspects a Windows event log's overflow policy and size
 * and can change them. It reports through EventStream and/or the shared trace, and returns an
 * empty string when the log is fine or was fixed, or a problem description, or throws
 * EventLogControlOverflowException on request.
 */
using System;
using System.Diagnostics;
using Tools;
using Tools.Diagnostics;

namespace Tools
{
    public class TraceS : TraceSource
    {
        /// <summary>
        /// Signals a problem found by CheckEventLogSettings when the caller asks for exceptions;
        /// the protected constructor supports serialization.
        /// </summary>
        [global::System.Serializable]
        public class EventLogControlOverflowException : Exception
        {
            public EventLogControlOverflowException() { }
            public EventLogControlOverflowException(string message) : base(message) { }
            public EventLogControlOverflowException(string message, Exception inner) : base(message, inner) { }
            protected EventLogControlOverflowException(
              System.Runtime.Serialization.SerializationInfo info,
              System.Runtime.Serialization.StreamingContext context)
                : base(info, context) { }
        }
        
        /// <summary>
        /// Shared instance used by CheckEventLogSettings for its own trace output and exposed
        /// through Trace; replacing it through the setter redirects that output.
        /// </summary>
        private static TraceS trace = new TraceS();

        /// <summary>
        /// When true, HandleException throws instead of returning false; it is false by default, so
        /// trace failures stay inside the wrappers.
        /// </summary>
        private bool throwException = false;

        /// <summary>
        /// When true, HandleException also reports each trace failure through EventStream, and any
        /// failure of that report is swallowed.
        /// </summary>
        private bool writeThrowedExceptionToEventLog = false;

        /// <summary>
        /// Holds the failure from the most recent wrapper call; each wrapper resets it to null
        /// before tracing, so it is null again after a successful call.
        /// </summary>
        private Exception throwedException = null;

        /// <summary>
        /// The parameterless form uses the fixed source name MySource, so any trace configuration
        /// meant for it must use that name.
        /// </summary>
        public TraceS() : base("MySource") { }
        public TraceS(string name) : base(name) {  }

        public static TraceS Trace
        {
            get { return TraceS.trace; }
            set { TraceS.trace = value; }
        }

        public bool ThrowException
        {
            get { return throwException; }
            set { throwException = value; }
        }


        public bool WriteThrowedExceptionToEventLog
        {
            get { return writeThrowedExceptionToEventLog; }
            set { writeThrowedExceptionToEventLog = value; }
        }

        public Exception ThrowedException
        {
            get { return throwedException; }
            set { throwedException = value; }
        }


        /// <summary>
        /// Nastavi v logu trace zaznam a v pripade nastaveneho ThrowException hode exception s puvodnym obsahom
        /// </summary>
        public bool TraceTimeSpan(TraceEventType eventType, string text, TimeSpan span)
        {
            // Appends the duration in milliseconds to the text, e.g. a 1.5 s span adds 1500. With
            // three arguments this resolves to the TraceEvent(eventType, id, message) wrapper
            // rather than the format overload, so braces in text are not read as placeholders.
            return this.TraceEvent(eventType, 0, text + " Trvanie: " + span.TotalMilliseconds.ToString() + " (ms).");
        }

        /// <summary>
        /// Nastavi v logu trace zaznam a v pripade nastaveneho ThrowException hode exception s puvodnym obsahom
        /// </summary>
        public bool TraceWarning(string text)
        {
            // Four arguments select the params TraceData overload, so listeners receive an array
            // holding the text and a null element.
            return this.TraceData(TraceEventType.Warning, 0, text, null);
        }

        /// <summary>
        /// Nastavi v logu trace zaznam a v pripade nastaveneho ThrowException hode exception s puvodnym obsahom
        /// </summary>
        public bool TraceWarning(string format, params object[] args)
        {
            // The message is formatted here, before TraceData's try block, so a format error from
            // string.Format reaches the caller directly instead of going through HandleException.
            // The formatted string then goes to the single-object TraceData wrapper.
            return this.TraceData(TraceEventType.Warning, 0, string.Format(format, args));
        } 

        /// <summary>
        /// Nastavi v logu trace zaznam a v pripade nastaveneho ThrowException hode exception s puvodnym obsahom
        /// </summary>
        public bool TraceError(string text)
        {
            // Same pairing as TraceWarning(string): listeners get the text and a null element as
            // the data array.
            return this.TraceData(TraceEventType.Error, 0, text, null);
        }

        /// <summary>
        /// Nastavi v logu trace zaznam a v pripade nastaveneho ThrowException hode exception s puvodnym obsahom
        /// </summary>
        public bool TraceError(string format, params object[] args)
        {
            // As in TraceWarning(format, args), formatting happens outside the handled region.
            return this.TraceData(TraceEventType.Error, 0, string.Format(format, args));
        }

        /// <summary>
        /// Vytvori event pomocou base.TraceData, chybu spracuje pomocou HandleException
        /// </summary>
        public new bool TraceData(TraceEventType eventType, int id, object data)
        {
            // Cleared first so ThrowedException reflects only this call; every wrapper below
            // repeats the same reset, try and HandleException pattern.
            this.ThrowedException = null;
            try
            {
                // These methods hide rather than override the base, so the handling applies only
                // through a TraceS-typed reference; through a TraceSource reference the base
                // method runs and its exceptions propagate.
                base.TraceData(eventType, id, data);

                return true;
            }
            catch (Exception ex)
            {
                // Returns false or throws, depending on ThrowException; the base exception never
                // escapes unwrapped.
                return HandleException(ex);
            }
        }

        /// <summary>
        /// Vytvori event pomocou base.TraceData, chybu spracuje pomocou HandleException
        /// </summary>
        public new bool TraceData(TraceEventType eventType, int id, params object[] data)
        {
            this.ThrowedException = null;
            try
            {
                base.TraceData(eventType, id, data);

                return true;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        /// <summary>
        /// Vytvori event pomocou base.TraceEvent, chybu spracuje pomocou HandleException
        /// </summary>
        public new bool TraceEvent(TraceEventType eventType, int id, string format, params object[] data)
        {
            this.ThrowedException = null;
            try
            {
                // Formatting is left to the base call here, so a format error raised while tracing
                // goes through HandleException like any other failure.
                base.TraceEvent(eventType, id, format, data);

                return true;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        /// <summary>
        /// Vytvori event pomocou base.TraceEvent, chybu spracuje pomocou HandleException
        /// </summary>
        public new bool TraceEvent(TraceEventType eventType, int id)
        {
            this.ThrowedException = null;
            try
            {
                base.TraceEvent(eventType, id);

                return true;
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
        }

        /// <summary>
        /// Vytvori event pomocou base.TraceEvent, chybu spracuje pomocou HandleException
        /// </summary>
        public new bool TraceEvent(TraceEventType eventType, int id, string message)
        {
            this.ThrowedException = null;
            try
            {
                base.TraceEvent(eventType, id, message);

                return true;
            }
            catch (Exception ex)
            {
                return this.HandleException(ex);
            }
        }

        /// <summary>
        /// Vytvori event pomocou base.TraceInformation, chybu spracuje pomocou HandleException
        /// </summary>
        public new bool TraceInformation(string message)
        {
            this.ThrowedException = null;
            try
            {
                base.TraceInformation(message);

                return true;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        /// <summary>
        /// Vytvori event pomocou base.TraceInformation, chybu spracuje pomocou HandleException
        /// </summary>
        public new bool TraceInformation(string format, params object[] args)
        {
            this.ThrowedException = null;
            try
            {
                base.TraceInformation(format, args);

                return true;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        /// <summary>
        /// Vytvori event pomocou base.TraceTransfer, chybu spracuje pomocou HandleException
        /// </summary>
        public new bool TraceTransfer(int id, string message, Guid relatedActivityId)
        {
            this.ThrowedException = null;
            try
            {
                base.TraceTransfer(id, message, relatedActivityId);

                return true;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        /// <summary>
        /// Ak ThrowException je nastaveny, hodi dalsiu vynimku
        /// </summary>
        private bool HandleException(Exception ex)
        {
            
            // Stored before anything else, so callers can inspect the failure even when this
            // method throws.
            this.ThrowedException = ex;
            try
            {
                // The empty catch below swallows any failure of this report, so it cannot replace
                // the original trace failure.
                if (this.WriteThrowedExceptionToEventLog)
                {
                    new EventStream().WriteEvent(null, "Nepodarilo sa zapísať udalosť. Dôvod: " + ex.Message, EventLogEntryType.Error, 0, 0, null);
                }
            }
            catch (Exception) { }

            if (ThrowException)
            {
                // Wraps the original in a new Exception with the same message, so callers catching
                // the original type will not match it; the original becomes the InnerException.
                throw new Exception(ex.Message, ex);
            }

            // False tells the wrapper's caller that the event was not written.
            return false;
        }

        /// <summary>
        /// Returns a fresh instance on each call, separate from the shared Trace, with
        /// ThrowException and WriteThrowedExceptionToEventLog off.
        /// </summary>
        public static TraceS GetTrace(string traceSource)
        {
            return new TraceS(traceSource);
        }

        public static string CheckEventLogSettings(bool throwEx, bool tryChangeIfDoesNot, bool writeInfoThroughTrace, bool writeInfoThroughEventStream)
        {
            // Checks the Application log, leaving the recommended size to the 5120KB default and
            // the source to the EventStream default.
            return CheckEventLogSettings(throwEx, tryChangeIfDoesNot, null, writeInfoThroughTrace, writeInfoThroughEventStream, 2000, null, "Application");
        }

        public static string CheckEventLogSettings(bool throwEx, bool tryChangeIfDoesNot, string sourceForInfo, bool writeInfoThroughTrace, bool writeInfoThroughEventStream, int? minSizeKB, int? recommendedSizeKB)
        {
            // Same check against the Application log, with a source and sizes supplied by the
            // caller.
            return CheckEventLogSettings(throwEx, tryChangeIfDoesNot, sourceForInfo, writeInfoThroughTrace, writeInfoThroughEventStream, minSizeKB, recommendedSizeKB, "Application");
        }

        public static string CheckEventLogSettings(bool throwEx, bool tryChangeIfDoesNot, string sourceForInfo, bool writeInfoThroughTrace, bool writeInfoThroughEventStream, int? minSizeKB, int? recommendedSizeKB, string eventLogName)
        {
            // The default recommended size is 5120KB; it is the size applied when
            // tryChangeIfDoesNot is set and the size quoted in messages.
            if (recommendedSizeKB == null) recommendedSizeKB = 5120;

            string errorText = "";
            try
            {
                if (String.IsNullOrEmpty(sourceForInfo))
                {
                    sourceForInfo = EventStream.DefaultSource;
                }

                // Enumerates the local machine's logs and matches by exact, case-sensitive name
                // such as "Application"; only the first match is examined, because every path for
                // it returns or throws.
                System.Diagnostics.EventLog[] logs = EventLog.GetEventLogs();

                foreach (System.Diagnostics.EventLog log in logs)
                {
                    if (log.Log == eventLogName)
                    {
                        string wrongSettingsText = string.Format("EventLog (Zobrazovač udalostí) '{0}' nie je nastavený správne. Odporúčame Vám, aby ste ho nastavili tak, aby bol prepisovaný podľa potreby (prípadne pre Windows Vista a 7 nastaviť, aby bol zálohovaný, keď sa zaplní), a aby maximálna veľkosť logu bola minimálne {1}KB (v EventLog-u pravým tlačidlom na '{0}' - vyberte 'Vlastnosti' a zmente dané nastavenia).", eventLogName, recommendedSizeKB);
                        // Snapshot of the settings before any change, appended to each message so
                        // the report shows the loaded state.
                        string curInfo = string.Format(" (Loaded state = {0}, Minimum retention days = {1}, Log size = {2}KB)", log.OverflowAction.ToString(), log.MinimumRetentionDays, log.MaximumKilobytes);

                        try
                        {
                            // In change mode only the size is set here and the overflow policy is
                            // handled below. Without change mode, DoNotOverwrite is reported at
                            // once, and the check below catches any other policy that is not
                            // OverwriteAsNeeded.
                            if (tryChangeIfDoesNot) log.MaximumKilobytes = recommendedSizeKB.Value;
                            else
                            {
                                if (log.OverflowAction == OverflowAction.DoNotOverwrite)
                                {
                                    errorText = wrongSettingsText;
                                    if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, errorText + curInfo, EventLogEntryType.Error);
                                    if (writeInfoThroughTrace) TraceS.Trace.TraceData(TraceEventType.Error, 0, errorText + curInfo);

                                    if (throwEx) throw new EventLogControlOverflowException(errorText);
                                    return errorText;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure here is reported as a warning only; execution continues to
                            // the policy check, whose outcome alone decides the return value.
                            errorText = string.Format("EventLog (Zobrazovač udalostí) '{0}' - nepodarilo sa správne nastaviť maximálnu veľkosť logu na {1}KB. Odporúčame Vám nastaviť maximálnu veľkosť logu ručne.", eventLogName, recommendedSizeKB);
                            if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, errorText + curInfo, EventLogEntryType.Warning, 0, 0, ex.Message + " in " + ex.StackTrace.ToString());
                            if (writeInfoThroughTrace) TraceS.Trace.TraceData(TraceEventType.Warning, 0, errorText + curInfo, ex);
                        }

                        // Example: with tryChangeIfDoesNot true and a log set to DoNotOverwrite,
                        // the size becomes the recommended value and the policy is switched to
                        // OverwriteAsNeeded. The method then returns an empty string after writing
                        // an information message.
                        if (log.OverflowAction != OverflowAction.OverwriteAsNeeded)
                        {
                            if (!tryChangeIfDoesNot)
                            {
                                errorText = wrongSettingsText;
                                if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, errorText + curInfo, EventLogEntryType.Error);
                                if (writeInfoThroughTrace) TraceS.Trace.TraceData(TraceEventType.Error, 0, errorText + curInfo);

                                if (throwEx) throw new EventLogControlOverflowException(errorText);
                                return errorText;
                            }
                            else
                            {
                                try
                                {
                                    log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 1);
                                    // Taken after the change, so the information message carries
                                    // both the before and after settings.
                                    string changedInfo = string.Format(" (Changed state = {0}, Minimum retention days = {1}, Log size = {2}KB)", log.OverflowAction.ToString(), log.MinimumRetentionDays, log.MaximumKilobytes);

                                    errorText = string.Format("Automatická zmena nastavenia EventLog-u: Zdroj '{0}' bol prenastavený, aby prepisoval staršie úlohy podľa potreby.", eventLogName);
                                    if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, errorText + curInfo + changedInfo, EventLogEntryType.Information);
                                    if (writeInfoThroughTrace) TraceS.Trace.TraceData(TraceEventType.Information, 0, errorText + curInfo + changedInfo);

                                    // An empty string means the log now meets the settings, even
                                    // if the size change above failed.
                                    return "";
                                }
                                catch (Exception ex)
                                {
                                    errorText = wrongSettingsText;
                                    if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, errorText + curInfo, EventLogEntryType.Error, 0, 0, ex.Message + " in " + ex.StackTrace.ToString());
                                    if (writeInfoThroughTrace) TraceS.Trace.TraceData(TraceEventType.Error, 0, errorText + curInfo, ex);

                                    if (throwEx) throw new EventLogControlOverflowException(errorText, ex);
                                    else
                                    {
                                        return errorText;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The log already overwrites as needed, so there is nothing to report
                            // and an empty string is returned.
                            return "";
                        }
                    }
                }

                // Reached only when no log has the requested name.
                errorText = string.Format("EventLog (Zobrazovač udalostí) '{0}' sa v počítači nenachádza.", eventLogName);
                if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, errorText, EventLogEntryType.Error);
                if (writeInfoThroughTrace) TraceS.Trace.TraceData(TraceEventType.Error, 0, errorText);

                if (throwEx) throw new EventLogControlOverflowException(errorText);
                return errorText;
            }
            catch (EventLogControlOverflowException e) { throw new EventLogControlOverflowException(e.Message, e); }
            catch (Exception ex)
            {
                // Any other failure is prefixed with the log name and reported as an error, then
                // thrown wrapped or returned as text, depending on throwEx.
                errorText = string.Format("Kontrola nastavenia EventLog-u '{0}'. ", eventLogName) + ex.Message;
                if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, errorText, EventLogEntryType.Error, 0, 0, ex.Message + " in " + ex.StackTrace.ToString());
                if (writeInfoThroughTrace) TraceS.Trace.TraceData(TraceEventType.Error, 0, errorText);

                if (throwEx) throw new EventLogControlOverflowException(errorText, ex);
                return errorText;
            }
        }
    }
}
