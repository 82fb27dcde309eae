/*
 * Installer component that, once installation finishes, registers two event-log sources, prepares
 * two folders under the common application-data folder, and checks the Application event log's
 * size and overflow settings. Each step runs in its own try block, so a failure is logged and the
 * next step still runs. Messages go through Log and LogError, which write to the install context's
 * log and can also show a message box. CheckEventLogSettings reports a misconfigured log by its
 * return value, by an event written through EventStream, or by throwing
 * EventLogControlOverflowException, as its flags choose.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Threading;
using Tools.Diagnostics;
using System.Text;
using System.Diagnostics;
using System.Xml.XPath;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace EPTEApp
{
    /// <summary>
    /// RunInstaller(true) lets installutil and setup custom actions find and run this installer.
    /// </summary>
    [RunInstaller(true)]
    public class BasicInstaller : Installer
    {
        /// <summary>
        /// Event source name registered during AfterInstall alongside the TerminalEPTE source.
        /// </summary>
        public const string DataReaderEventSourceName = "lorviTo DataReader";

        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.AfterInstall += new InstallEventHandler(BasicInstaller_AfterInstall);
        }
        #endregion

        string targetSite = "";
		string targetVDir = "";
		string targetDirectory = "";

        public BasicInstaller()
        {
			// This call is required by the Designer.
			InitializeComponent();
			// installutil gives the installer its context (parameters, log); Mono's installutil
			// leaves it null, and AfterInstall reads parameters and logs through it.
			this.Context = new InstallContext();
        }
		
		/// <summary>
		/// Runs after the base install. The order matters: sources are registered first so that the
		/// later settings check can write its events through a source that already exists. When a
		/// registration fails, the check falls back to the WSH source instead.
		/// </summary>
		private void BasicInstaller_AfterInstall(object sender, InstallEventArgs e)
		{
			string source = "TerminalEPTE";
			try 
			{
				new EventStream().CreateSource(source, "", true); 
				new EventStream().WriteEvent(source, string.Format("Registrácia zdroja '{0}'", source), EventLogEntryType.Information, 0, 0); 
			} 
			catch (Exception ex) 
			{ 
				this.LogError("Inštalácia nedokázala zaregistrovať zdroj " + source + " do Event-Logu (Prehliadač udalostí) operačného systému. Prosím zmente nastavenia logovania v konfiguračnom súbore.", ex, 1, true); 
				// The failed source cannot be used for the settings check's events, so the check
				// writes them under WSH.
				source = "WSH"; 
			}

			try
			{
				new EventStream().CreateSource(BasicInstaller.DataReaderEventSourceName, "", true);
				new EventStream().WriteEvent(BasicInstaller.DataReaderEventSourceName, string.Format("Registrácia zdroja '{0}'", BasicInstaller.DataReaderEventSourceName), EventLogEntryType.Information, 0, 0);
			}
			catch(Exception ex)
			{
				this.LogError("Inštalácia nedokázala zaregistrovať zdroj lorviTo DataReader do Event-Logu (Prehliadač udalostí) operačného systému. Prosím zmente nastavenia logovania v konfiguračnom súbore.", ex, 3, true);
				source = "WSH"; 
			}								

			// These values come from the installer's command-line or custom-action parameters. A
			// key that was not passed gives null.
			this.targetSite = this.Context.Parameters["targetsite"];
			this.targetVDir = this.Context.Parameters["targetvdir"];
			this.targetDirectory = this.Context.Parameters["targetdir"];

			string folder = "";
			try
			{
				folder = @"lorviTo\Terminal";
				// Builds the folder path under the machine-wide application-data folder, so it is
				// shared by all users rather than placed in one user's profile.
				folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), folder);
				CreateWithReadAccess(folder);
			}
			catch(Exception ex)
			{
				LogError("Nepodarilo sa nastaviť práva na zápis pre skupinu užívateľov do adresára " + folder, ex, 4, true);
			}

			try
			{
				folder = @"lorviTo\DataReader";
				folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), folder);
				CreateWithReadAccess(folder);
			}
			catch(Exception ex)
			{
				LogError("Nepodarilo sa nastaviť práva na zápis pre skupinu užívateľov do adresára " + folder, ex, 4, true);
			}

			try 
			{ 
				// Arguments are throwEx true, tryChangeIfDoesNot false and event-stream output on.
				// A log that is too small or does not overwrite as needed is therefore reported
				// and throws, and the catch below shows it; nothing is changed on the machine.
				CheckEventLogSettings(true, false, source, false, true);
			} 
			catch (Exception ex) 
			{ 
				LogError("Control event log settings throw exception.", ex, 5, true); 
			}			
		}

		/// <summary>
		/// Creates the folder if it is missing, then adds allow rules for the built-in Users group.
		/// Despite the name, it grants Read, Write and Modify, each inherited by subfolders and
		/// files.
		/// </summary>
		public void CreateWithReadAccess(string targetDirectory)
		{
			try
			{
				if(!System.IO.Directory.Exists(targetDirectory))
					System.IO.Directory.CreateDirectory(targetDirectory);

				// Set the ACL rule
				System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(targetDirectory);
				// Uses the well-known SID rather than the group name, so it resolves the same on
				// localized Windows where the Users group has a different name.
				SecurityIdentifier sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
				DirectorySecurity dirACL = directoryInfo.GetAccessControl();
				dirACL.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.Read, 
					InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, 
					PropagationFlags.None, AccessControlType.Allow));
				dirACL.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.Write, 
					InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, 
					PropagationFlags.None, AccessControlType.Allow));
				dirACL.AddAccessRule(new FileSystemAccessRule(sid, FileSystemRights.Modify, 
					InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, 
					PropagationFlags.None, AccessControlType.Allow));
				
				// Set Access Control
				directoryInfo.SetAccessControl(dirACL);
			}
			catch(Exception ex)
			{
				// Failures are logged and shown here and not rethrown, so the caller's own catch
				// for this call is not reached by them.
				LogError("CreateWithReadAccess to " + targetDirectory + " throw exception. ", ex, 1, true);
			}
		}
		
		/// <summary>
		/// A null params array is replaced with an empty one, because string.Format throws on a
		/// null argument array.
		/// </summary>
		public void LogInfo(string format, int logNo, bool showMessage, params object[] objs)
		{
			if (objs == null) objs = new object[0];
			this.Log(string.Format(format, objs), TraceEventType.Information, logNo, showMessage);
		}
		
		public void Log(string text, TraceEventType type, int logNo, bool showMessage)
		{
			if(string.IsNullOrEmpty(text))
				return;

			// Produces a line of the form "timestamp,Type: (logNo) text". Text longer than 200
			// characters gets a blank line after it. For example, a 250-character message ends
			// with "\n\n", while a 50-character one ends with a single "\n".
			text = string.Format("{2},{1}: ({4}) {0}{3}", text, type.ToString(), DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss.fff"), 
				(text.Length > 200 ? "\n\n" : "\n"), logNo.ToString());

			this.Context.LogMessage(text);

			if (showMessage) MessageBox.Show(text);
		}
		/// <summary>
		/// Appends the exception's message, source, stack trace, an inner-exception flag and the
		/// listener dump of the exception to the caller's text. The result is logged as an Error
		/// entry.
		/// </summary>
		public void LogError(string text, Exception ex, int logNo, bool showMessage)
		{
			if(string.IsNullOrEmpty(text))
				text = "";

			if (ex != null)
			{
				text = string.Format("{0}\nMessage:{1}\nSource:{2}\nStackTrace:{3}\nIsInnerException:{4}\nDetail:{5}", text, ex.Message, ex.Source, 
					ex.StackTrace, (ex.InnerException != null ? true : false).ToString(), GetAllObjectProperties(ex, 0));
			}

			this.Log(text, TraceEventType.Error, logNo, showMessage);
			// Recurses down the inner-exception chain, passing the already expanded text along.
			// Only the outermost entry can show a message box, so one failure raises at most one
			// dialog.
			if(ex != null && ex.InnerException != null)
				LogError(text, ex.InnerException, logNo, false);
		}

		/// <summary>
		/// Renders an object as text by writing it through a TextWriterTraceListener into a
		/// StringBuilder. If that fails, it returns the failure message together with the object's
		/// ToString text, or the null notice when the object is null.
		/// </summary>
		private static string GetAllObjectProperties(object o, int i)
		{
			try
			{
                System.Diagnostics.TextWriterTraceListener w = new TextWriterTraceListener();
				System.Text.StringBuilder sb = new StringBuilder();
				w.Writer = new StringWriter(sb);

				w.Write(o);

				return sb.ToString();
			}
			catch(Exception ex)
			{
				string s = "Objekt je null.";
				try
				{
					if (o != null) s = o.ToString();
				}
				catch(Exception){}

				return "Chyba (" + ex.Message + ") pri vyčítaní nasledovnej chyby: " + s;
			}
		}

        /// <summary>
        /// Thrown by CheckEventLogSettings when the log is misconfigured or cannot be checked and
        /// the caller asked for exceptions. The serialization constructor keeps it usable across
        /// remoting and serialization boundaries.
        /// </summary>
        [Serializable]
        public class EventLogControlOverflowException : Exception
        {
            public EventLogControlOverflowException() { }
            public EventLogControlOverflowException(String message) : base(message) { }
            public EventLogControlOverflowException(String message, Exception inner) : base(message, inner) { }
            protected EventLogControlOverflowException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
        }

		/// <summary>
		/// Uses a 2000 KB minimum size, the default 20480 KB recommended size and the Application
		/// log.
		/// </summary>
		public string CheckEventLogSettings(bool throwEx, bool tryChangeIfDoesNot, string sourceForInfo, bool writeInfoThroughTrace, bool writeInfoThroughEventStream)
		{
			return this.CheckEventLogSettings(throwEx, tryChangeIfDoesNot, sourceForInfo, writeInfoThroughTrace, writeInfoThroughEventStream, 2000, null, "Application");
		}
		public string CheckEventLogSettings(bool throwEx, bool tryChangeIfDoesNot, string sourceForInfo, bool writeInfoThroughTrace, bool writeInfoThroughEventStream, int? minSizeKB, int? recommendedSizeKB)
		{
			return this.CheckEventLogSettings(throwEx, tryChangeIfDoesNot, sourceForInfo, writeInfoThroughTrace, writeInfoThroughEventStream, minSizeKB, recommendedSizeKB, "Application");
		}
		/// <summary>
		/// Returns an empty string when the log is acceptable or was fixed, and the message text
		/// otherwise. When throwEx is set, it throws instead of returning that message. Both
		/// exception paths end in the outer catches, which wrap the exception once more.
		/// </summary>
		public string CheckEventLogSettings(bool throwEx, bool tryChangeIfDoesNot, string sourceForInfo, bool writeInfoThroughTrace, bool writeInfoThroughEventStream, int? minSizeKB, int? recommendedSizeKB, string eventLogName)
		{			
			var ret = ""; 

			if (!recommendedSizeKB.HasValue) 
				recommendedSizeKB = 20480; 


			try
			{				
				string error = "";
				if(string.IsNullOrEmpty(sourceForInfo))
					sourceForInfo = "WSH";
				EventLog[] logs = EventLog.GetEventLogs();
				foreach (EventLog log in logs) 
				{ 
					if (log.Log == eventLogName) 
					{
						error = string.Format("EventLog (Zobrazovač udalostí) '{0}' nie je nastavený správne. Odporúčame Vám, aby ste ho nastavili tak, aby bol prepisovaný podľa potreby (prípadne pre Windows Vista a 7 nastaviť, aby bol zálohovaný, keď sa zaplní), a aby maximálna veľkosť logu bola minimálne {1}KB (v EventLog-u pravým tlačidlom na '{0}' - vyberte 'Vlastnosti' a zmente dané nastavenia).", eventLogName, recommendedSizeKB);
						string statecomment = string.Format(" (Loaded state = {0}, Minimum retention days = {1}, Log size = {2}KB)", log.OverflowAction.ToString(), log.MinimumRetentionDays, log.MaximumKilobytes);


						try
						{
							// The size step runs only when a minimum is given. If
							// tryChangeIfDoesNot is set, the log is raised to the recommended size
							// rather than to the minimum. For example, a 1024 KB log with a
							// minimum of 2000 KB becomes 20480 KB.
							if (minSizeKB.HasValue && log.MaximumKilobytes < minSizeKB.Value)
							{
								if (tryChangeIfDoesNot) 
								{
									log.MaximumKilobytes = recommendedSizeKB.Value; 
								}
								else 
								{
									// The size shortfall is reported here only when the overflow
									// action is already correct. Otherwise control falls through,
									// and the overflow step below reports the same error text.
									if (log.OverflowAction == OverflowAction.OverwriteAsNeeded) 
									{
										ret = error; 

										if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, ret + statecomment, EventLogEntryType.Error, 0, 0);
										if (throwEx) throw new EventLogControlOverflowException(ret);
										else return ret; 
									}
								}
							}
						}
						catch (EventLogControlOverflowException)
						{
							// Lets the deliberate report escape. Without this catch, the general
							// catch below would turn it into a mere warning.
							throw;
						}
						catch (Exception ex)
						{ 
							// Any other failure in the size step, including a failed size change, is
							// only written as a warning, and the overflow-policy check still runs.
							ret = string.Format("EventLog (Zobrazovač udalostí) '{0}' - nepodarilo sa správne nastaviť maximálnu veľkosť logu na {1}KB. Odporúčame Vám nastaviť maximálnu veľkosť logu ručne.", eventLogName, recommendedSizeKB);
							if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, ret + statecomment, EventLogEntryType.Warning, 0, 0, ex.Message + " in " + ex.StackTrace.ToString());
						}


						// When the overflow action is not OverwriteAsNeeded, the log is either
						// reported as an error or, if tryChangeIfDoesNot is set, switched to
						// overwrite as needed. An informational event then records both the old
						// and the new state, and the method returns an empty string.
						if (log.OverflowAction != OverflowAction.OverwriteAsNeeded) 
						{
							if (!tryChangeIfDoesNot) 
							{
								ret = error; 

								if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, ret + statecomment, EventLogEntryType.Error, 0, 0);
								if (throwEx) throw new EventLogControlOverflowException(ret);
								else return ret; 
							}
							try 
							{ 
								log.ModifyOverflowPolicy(OverflowAction.OverwriteAsNeeded, 1); 							

								string newstatecomment = string.Format(" (Changed state = {0}, Minimum retention days = {1}, Log size = {2}KB)", log.OverflowAction.ToString(), log.MinimumRetentionDays, log.MaximumKilobytes);

								ret = string.Format("Automatická zmena nastavenia EventLog-u: Zdroj '{0}' bol prenastavený, aby prepisoval staršie úlohy podľa potreby.", eventLogName);
								if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, ret + statecomment + newstatecomment, EventLogEntryType.Information, 0, 0);
								return ""; 
							} 
							catch (Exception ex) 
							{
								ret = error;

								if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, ret + statecomment, EventLogEntryType.Error, 0, 0, ex.Message + " in " + ex.StackTrace.ToString()); 
								if (throwEx) throw new EventLogControlOverflowException(ret, ex);
								else return ret; 
							}                    
						}
						  
						return "";
					} 
				} 				

				// This point is reached only when no log on the machine has the requested name.
				ret = string.Format("EventLog (Zobrazovač udalostí) '{0}' sa v počítači nenachádza.", eventLogName);
				if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, ret, EventLogEntryType.Error, 0, 0); 
				if (throwEx) throw new EventLogControlOverflowException(ret);
				return ret;
			}
			catch(EventLogControlOverflowException ex)
			{
				// Wraps the report once more so the caller receives the same message with the
				// original exception attached as the inner exception.
				throw new EventLogControlOverflowException(ex.Message, ex);
			}
			catch (Exception ex) 
			{ 
				// Any other failure, such as an error while enumerating the event logs, is turned
				// into a message. It is thrown only when throwEx is set, and returned otherwise.
				ret = string.Format("Kontrola nastavenia EventLog-u '{0}'. {1}", eventLogName, ex.Message);

				if (writeInfoThroughEventStream) new EventStream().WriteEvent(sourceForInfo, ret, EventLogEntryType.Error, 0, 0, ex.Message + " in " + ex.StackTrace.ToString()); 
				if (throwEx) throw new EventLogControlOverflowException(ret, ex);
			}								

			return ret; 
		}
	}

}
