/*
 * Runs the terminal's life cycle and routes codes from card readers. The constructor calls
 * Initialize, which loads the config, creates the main window and message manager, creates the
 * reader manager, and wires up the read, window-closed and settings events. Start then reloads the
 * config and opens the local SQL CE database. It starts the readers only if the database opened,
 * and then shows the collected error messages and the window. Nearly all state lives in static
 * fields, so every Manager instance shares them and each newly constructed one replaces them.
 * RestartManager runs Stop before Start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ZENVEREN.Classes.Manager
{
    /// <summary>
    /// triedy, ktorá spravuje všetky triedy zabezpečujúce funčkionalitu terminálu
    /// </summary>
    public class Manager
    {
        /// <summary>
        /// Shared by all instances. Initialize replaces it, and the read handler uses its
        /// Dispatcher to find the UI thread.
        /// </summary>
        static ZENVEREN.TerminalEPTE.Window1 mainWindow = null;
        /// <summary>
        /// Copied into the window's StartMinimalized during Start, so it must be set before Start
        /// is called.
        /// </summary>
        bool showTerminalMinimalized;
        static Classes.Readers.ReaderManager readerManager = null;
        static MessageManager mMan;
        /// <summary>
        /// Replaced by Config.Load in Initialize, Start and Stop, and by the settings dialog when
        /// it closes with OK.
        /// </summary>
        static ConfigEPTE.Config config = null;

        public Manager()
        {
            // If Initialize throws, TMan's export and import threads are stopped (when TMan
            // exists) before the exception is passed on to the caller.
            try
            {
                Midelin.GlobalMidelin.EventStopwatch.AddEvent("Manager start");
                Initialize();
            }
            catch (Exception ex)
            {
                if (GlobalEP.TMan != null)
                {
                    GlobalEP.TMan.StopThrExport();
                    GlobalEP.TMan.StopThrImport();
                }
                throw ex;
            }
        }

        public static ZENVEREN.TerminalEPTE.Window1 MainWindow
        {
            get { return Manager.mainWindow; }
            set { Manager.mainWindow = value; }
        }
        public bool ShowTerminalMinimalized
        {
            get { return showTerminalMinimalized; }
            set { showTerminalMinimalized = value; }
        }
        public static ZENVEREN.Classes.Readers.ReaderManager ReaderManager
        {
            get { return readerManager; }
            set { readerManager = value; }
        }        
        public static TraceSource TraceSource
        {
            get { return traceSource; }
            set { traceSource = value; }
        }        
        public static MessageManager MManS
        {
            get { return mMan; }
            set { mMan = value; }
        }
        public MessageManager MMan
        {
            // Forwards to the static MManS, so setting it through any instance changes the message
            // manager that every instance sees.
            get { return MManS; }
            set { MManS = value; }
        }
        public static ZENVEREN.Classes.Comm.ICommunication SqlCe
        {
            get { return sqlCE; }
            set { sqlCE = value; }
        }
        public static ConfigEPTE.Config Config
        {
            get { return config; }
            set { config = value; }
        }

        /// <summary>
        /// vytvorí objekty pre fukcionalitu a inicializuje ich
        /// </summary>
        public void Initialize()
        {
            DataTransfer.Classes.ExternDeviceManager.ExternZENVEREN = true;
            // Any exception from loading the config here propagates to the constructor. Start
            // loads the config again anyway.
            config = ConfigEPTE.Config.Load();
            mainWindow = new ZENVEREN.TerminalEPTE.Window1();
            mMan = new MessageManager();

            // A new reader manager is created on each call, and the read handler is attached to
            // that new object.
            ReaderManager = new Classes.Readers.ReaderManager(this);
            ReaderManager.ReaderManagerReadCodeEvent += new ConfigEPTE.Readers.ReadHandler(rr_ReaderManagerReadCode);
            
            // Closing the window stops TMan. A settings request from the window opens the settings
            // dialog through DisplayShowSettings.
            mainWindow.ClosedWindow += new ConfigEPTE.ClosedWindowHandler(display_EndWindow);
            mainWindow.ShowSettings += new ZENVEREN.ConfigEPTE.ShowSettingsHandler(DisplayShowSettings);
        }

        /// <summary>
        /// spustí funkcionalitu
        /// </summary>
        public void Start()
        {
            try
            {
                // Clears earlier LoadConfig messages so that a restart does not show stale config
                // errors.
                mMan.messageCollection.DeleteMessages(ConfigEPTE.Messages.ErrorType.LoadConfig);
                //načíta konfiguráciu zo súboru 
                try
                {
                    config = ConfigEPTE.Config.Load();
                }
                catch (Exception ex)
                {
                    // A config that fails to load is logged and shown, TMan is stopped, and Start
                    // returns without opening the database, readers or window.
                    traceSource.TraceData(TraceEventType.Error, 0, ex);
                    new Microsoft.NetEnterpriseServers.ExceptionMessageBox(ex).Show(null);
                    if (GlobalEP.TMan != null)
                        GlobalEP.TMan.Stop();
                    return;
                }

                //pripojenie na lokálnu databázu
                InitializeDatabase();
                // Readers start only when the database connection succeeded. They take their
                // reader collection from the config that was just loaded.
                if (sqlCE.Initialized)
                {
                    ReaderManager.ReaderCollection = config.ReaderColl;
                    ReaderManager.Start();
                }


                try
                {
                    // Failures of the extern import/export setup or its server are logged and
                    // shown but do not stop the startup.
                    DataTransfer.Classes.ExternDeviceManager.InitExternExportImport(new Classes.IO.ExternImporter(), new Classes.IO.ExternExporter());
                    DataTransfer.Classes.ExternDeviceManager.RunServer();
                }
                catch (Exception ex)
                {                   
                    traceSource.TraceData(TraceEventType.Error, 0, ex);
                    new Microsoft.NetEnterpriseServers.ExceptionMessageBox(ex).Show(null);
                }

                //nastavenie priority procesu
                try
                {
                    // Failing to set the process priority is also treated as non-fatal.
                    Process.GetCurrentProcess().PriorityClass = config.ProcessPriority;
                }
                catch (Exception ex)
                {
                    traceSource.TraceData(TraceEventType.Error, 0, ex);
                    new Microsoft.NetEnterpriseServers.ExceptionMessageBox(ex).Show(null);
                }

                mainWindow.StartMinimalized = ShowTerminalMinimalized;

                // Without a database, the Reading toolbar button's Setting is replaced with an
                // empty collection, so it has no entries.
                if (!sqlCE.Initialized)
                {
                    config.AttendanceConfig.ToolBarCollection.GetItem(ZENVEREN.ConfigEPTE.ToolBarButton.Type.Reading).Setting = new ConfigEPTE.ToolBarButtonCollection();
                }

                // Shows messages gathered during startup, such as those added by
                // InitializeDatabase, before the window appears.
                mMan.ShowErrorMessages();

                mainWindow.ShowDisplay();
            }
            catch (Exception ex)
            {
                // Any other failure is logged, TMan's import and export threads are stopped, and
                // the exception is rethrown to the caller.
                traceSource.TraceData(TraceEventType.Error, 0, ex);

                if (GlobalEP.TMan != null)
                {
                    GlobalEP.TMan.StopThrImport();
                    GlobalEP.TMan.StopThrExport();
                }
                throw ex;
            }
        }

        void display_EndWindow()
        {
            if (GlobalEP.TMan != null)
                GlobalEP.TMan.Stop();
        }

        /// <summary>
        /// zastaví a následne spustí funkcionalitu
        /// </summary>
        public void RestartManager()
        {
            // Stop reloads the config and stops the readers, and Start then loads the config again
            // and reopens the database.
            Stop();
            Start();
        }

        /// <summary>
        /// zobrazí dialógové okno pre nastavenie terminálu, ktoré je optimalizované pre dotykovú obrazovku
        /// </summary>
        /// <returns> nastavená konfigurácia </returns>
        public ConfigEPTE.Config DisplayShowSettings()
        {
            // Passes this manager to the dialog. The parameterless static overload passes null
            // instead.
            return ShowSettings(this);
        }

        /// <summary>
        /// zobrazí dialógové okno pre nastavenie terminálu, ktoré je optimalizované pre dotykovú obrazovku
        /// </summary>
        /// <returns> nastavená konfigurácia </returns>
        public static ConfigEPTE.Config ShowSettings()
        {
            return ShowSettings(null);
        }

        /// <summary>
        /// zobrazí dialógové okno pre nastavenie terminálu, ktoré je optimalizované pre dotykovú obrazovku
        /// </summary>
        /// <param name="man">správca, ktorý manažuje hlavné časti funkcionality z fumkcionality</param>
        /// <returns> nastavená konfigurácia </returns>
        public static ConfigEPTE.Config ShowSettings(Manager man)
        {
            Forms.Settings sett = new Forms.Settings(man);
            // The dialog is modal. Only an OK result replaces config with the Config object in the
            // dialog's Tag. Cancel returns the current config unchanged and nothing is restarted.
            sett.ShowDialog();
            if (sett.DialogResult == System.Windows.Forms.DialogResult.OK)
                config = (ConfigEPTE.Config)sett.Tag;

            return config;
        }

        /// <summary>
        /// Zavrie všetky otvorené spojenia. Zastaví spracovávanie udalostí a uloží nastavenia.
        /// </summary>
        public void Stop()
        {
            // TMan's timers are stopped first. TMan's DeleteErrors is called only while the
            // database connection is marked initialized.
            if (GlobalEP.TMan != null)
                GlobalEP.TMan.StopTimers();

            if (sqlCE.Initialized) 
            {
                if (GlobalEP.TMan != null)
                    GlobalEP.TMan.DeleteErrors();
            }

            // Replaces the in-memory config with what the file holds, before the readers are
            // stopped.
            config = ConfigEPTE.Config.Load();

            //zastavenie čítačiek
            ReaderManager.Stop();
        }


        public void InitializeDatabase()
        {
            // Closes any open connection and clears the flag, so every failure below leaves
            // Initialized false.
            if (sqlCE.Initialized == true)
                sqlCE.CloseConnection();

            sqlCE.Initialized = false;

            // Drops earlier LocalConnection messages, so only problems from this attempt are
            // reported.
            mMan.messageCollection.DeleteMessages(ConfigEPTE.Messages.ErrorType.LocalConnection);

            try
            {
                string localPath = null;

                config.SetCurrentDirectory();
                // A rooted path is used as-is. A relative one is resolved against the config
                // file's directory with a leading ".\" stripped. For example, ".\data\a.sdf"
                // becomes "data\a.sdf" under that directory.
                if (System.IO.Path.IsPathRooted(config.AttendanceConfig.Database))
                {
                    localPath = config.AttendanceConfig.Database;
                }
                else
                {
                    localPath = System.IO.Path.Combine(System.IO.Directory.GetParent(ConfigEPTE.Config.ConfigFilePath).ToString(),
                                                       config.AttendanceConfig.Database.Length > 2 && config.AttendanceConfig.Database.Substring(0, 2) == ".\\" ? config.AttendanceConfig.Database.Substring(2) : config.AttendanceConfig.Database);
                    System.IO.FileInfo fi = new System.IO.FileInfo(localPath);
                    // If the file is missing there, the same relative path is tried under local
                    // app data, roaming app data, common app data and the startup folder, in that
                    // order. The first existing file wins. If none exists, localPath stays null
                    // and the exception below is thrown.
                    if (!fi.Exists)
                    {
                        localPath = null;
                        string path = config.AttendanceConfig.Database.Length > 2 && config.AttendanceConfig.Database.Substring(0, 2) == ".\\" ? config.AttendanceConfig.Database.Substring(2) : config.AttendanceConfig.Database;
                        List<string> paths = new List<string>();
                        paths.Add(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), path));
                        paths.Add(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), path));
                        paths.Add(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), path));
                        paths.Add(System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, path));
                        for (int i = 0; i < paths.Count; i++)
                        {
                            System.IO.FileInfo finfo = new System.IO.FileInfo(paths[i]);
                            if (finfo.Exists)
                            {
                                localPath = paths[i];
                                break;
                            }
                        }
                    }
                }
                if (String.IsNullOrEmpty(localPath))
                    throw new Exception("Lokálna databáza nema nastavenú cestu.");

                // Rooted paths are not checked earlier, so their existence is verified here.
                System.IO.FileInfo ff = new System.IO.FileInfo(localPath);
                if (!ff.Exists)
                    throw new Exception("Súbor lokálnej databázi neexistuje.");

                // The path is quoted in the connection string, so paths containing spaces stay in
                // one piece.
                string str = "Data Source =" + "\"" + localPath + "\"";

                try
                {
                    sqlCE.Initialize(str);
                    sqlCE.Initialized = true;
                }
                catch (System.Data.SqlServerCe.SqlCeInvalidDatabaseFormatException)
                {
                    // An old database format prompts the user. Yes upgrades the file in place with
                    // SqlCeEngine.Upgrade, then reconnects. No records a LocalConnection error,
                    // and Initialized stays false.
                    if (System.Windows.Forms.MessageBox.Show("Lokálna databáza je staršieho typu. Pre ďalšie pokračovanie je nutné aktualizovať túto databázu. Aktualizovať teraz?", "Aktualizovať databázu", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        System.Data.SqlServerCe.SqlCeEngine eng = new System.Data.SqlServerCe.SqlCeEngine(str);
                        eng.Upgrade();
                        traceSource.TraceData(TraceEventType.Information, 0, "Vykonaný upgrade databazy pre používanie s SQL CE 3.5.");
                        sqlCE.CloseConnection();
                        sqlCE.Initialize(str);
                        sqlCE.Initialized = true;
                    }
                    else
                    {
                        mMan.messageCollection.AddMessage(new ConfigEPTE.Messages.Message("Nebola vykonaná aktualizácia databázy. Vypnite a zapnite aplikáciu.", TraceEventType.Error, ZENVEREN.ConfigEPTE.Messages.ErrorType.LocalConnection, null));
                    }
                }
            }
            catch (Exception ex)
            {
                // Path errors, a missing file and initialize or upgrade failures all end here.
                // They are logged as critical and stored as messages but not rethrown, so Start
                // continues with the database uninitialized.
                traceSource.TraceData(TraceEventType.Critical, 0, ex);
                mMan.messageCollection.AddMessage(new ConfigEPTE.Messages.Message(ex.Message, TraceEventType.Critical, ConfigEPTE.Messages.ErrorType.LocalConnection, ex));
            }
            // Shows the messages at once, so they also appear when this method is called on its
            // own outside Start.
            mMan.ShowErrorMessages();
        }

        /// <summary>
        /// Static and initialized with the class, so every catch block can log even before
        /// Initialize has run.
        /// </summary>
        static TraceSource traceSource = new TraceSource("MySource");
        /// <summary>
        /// A single connection object for all instances. Its Initialized flag decides what Start
        /// and Stop do.
        /// </summary>
        static Classes.Comm.ICommunication sqlCE = new Classes.Comm.SqlCE();

        /// <summary>
        /// Static, so read handling is serialized across all Manager instances.
        /// </summary>
        static object lockOnSubscribe = new object();

        /// <summary>
        /// deleguje senderovi a prijímateľovi udalostí o prijatí kódu
        /// </summary>
        /// <param name="e">dáta z udalosti</param>
        private void rr_ReaderManagerReadCode(object sender, ConfigEPTE.Readers.ReadCodeEventArgs e)
        {
            try
            {
                // Reader events can arrive on other threads. In that case the handler re-enters
                // itself through Dispatcher.Invoke, so the locked branch runs only on the window's
                // thread.
                if (mainWindow.Dispatcher.CheckAccess())
                {
                    lock (lockOnSubscribe)
                    {
                        Midelin.GlobalMidelin.EventStopwatch.AddEvent("ReaderManager read code");
                        // The reading reader is published only while the code is dispatched, and
                        // is reset to null afterwards.
                        ZENVEREN.Classes.Readers.ReaderManager.ActiveReader = e.Reader;

                        if (mainWindow.WindowStatus == ConfigEPTE.WindowStatus.EatOrdering)
                        {
                            // For readers other than RFIDLegic, a 12-character code loses its
                            // first two characters. For example, "AB1234567890" becomes
                            // "1234567890". Other lengths are passed unchanged.
                            e.Code = e.Reader.ReaderType != ConfigEPTE.ReaderType.RFIDLegic && e.Code.Length == 12 ? e.Code.Substring(2) : e.Code;
                            Midelin.GlobalMidelin.OnCodeSubscribe(sender, e);
                            Midelin.GlobalMidelin.EventStopwatch.AddEvent("ReaderManager read code - 1");
                        }
                        else if (mainWindow.WindowStatus == ConfigEPTE.WindowStatus.EatReleasing)
                        {
                            e.Code = e.Reader.ReaderType != ConfigEPTE.ReaderType.RFIDLegic && e.Code.Length == 12 ? e.Code.Substring(2) : e.Code;
                            Midelin.GlobalReleaser.OnCodeSubscribe(sender, e);
                            Midelin.GlobalMidelin.EventStopwatch.AddEvent("ReaderManager read code - 2");
                        }
                        else if (mainWindow.WindowStatus == ConfigEPTE.WindowStatus.Normal ||
                                 mainWindow.WindowStatus == ConfigEPTE.WindowStatus.Attendance ||
                                 mainWindow.WindowStatus == ConfigEPTE.WindowStatus.Informator)
                        {
                            // In these three statuses the code is passed on unchanged. In any
                            // other status the code is ignored.
                            GlobalEP.OnCodeSubscribe(sender, e);
                            Midelin.GlobalMidelin.EventStopwatch.AddEvent("ReaderManager read code - 3");
                        }

                        ZENVEREN.Classes.Readers.ReaderManager.ActiveReader = null;
                        Midelin.GlobalMidelin.EventStopwatch.AddEvent("ReaderManager read code - end");
                    }
                }
                else
                {
                    Midelin.GlobalMidelin.EventStopwatch.AddEvent("Invoke ReaderManagerReadCode");
                    // Invoke is synchronous, so the reader's thread waits until the code has been
                    // handled on the window's thread.
                    mainWindow.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new SubscribeCodeHandler(rr_ReaderManagerReadCode), sender, e);
                }
            }
            catch (Exception ex)
            {
                // A failure in dispatching is logged, stored as an OnCodeSubscribe message and
                // shown immediately, and is not passed back to the reader manager.
                traceSource.TraceData(TraceEventType.Error, 0, ex);
                mMan.messageCollection.AddMessage(new ConfigEPTE.Messages.Message(ex.Message, TraceEventType.Error, ConfigEPTE.Messages.ErrorType.OnCodeSubscribe, ex));
                mMan.ShowErrorMessages();
            }
        }

        public static void WriterEvent(System.Diagnostics.EventLogEntryType type, string message, int eventId)
        {
            // Writes the message to the event stream under a fixed source name with the given type
            // and event id.
            new Tools.Diagnostics.EventStream().WriteEvent("TerminalZENVEREN", message, type, eventId, 0, "");
        }
        
        /// <summary>
        /// Has the same signature as rr_ReaderManagerReadCode so that the handler can be passed to
        /// Dispatcher.Invoke.
        /// </summary>
        delegate void SubscribeCodeHandler(object sender, ConfigEPTE.Readers.ReadCodeEventArgs e);
    }
}
