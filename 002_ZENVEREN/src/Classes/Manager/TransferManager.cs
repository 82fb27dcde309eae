/*
 * Runs card import and record export on two long-lived threads, each of which blocks on a static
 * AutoResetEvent that timer callbacks set. The timers start idle, and StartTimers arms them from
 * config periods given in seconds. When a round fails, the loop notes when the outage began and
 * switches the timer to an emergency interval. It only flags the transfer as down, and adds a
 * user-visible error, once failures have lasted longer than the emergency time. The first
 * successful round clears the errors, restores the configured timers and resets the outage state.
 */
using System;
using System.Diagnostics;
using System.Threading;
using ZENVEREN.ConfigEPTE.Messages;
using DataTransfer.Classes;
using ZENVEREN.Classes.IO;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Data;
using Epte = ZENVEREN.Classes.Manager;

namespace ZENVEREN.Classes.Manager
{
    public class TransferManager
    {
        /// <summary>
        /// These must be static because the timer callbacks are static. One Set releases one
        /// waiting thread, and if no thread is waiting the signal stays pending, so ticks that
        /// arrive during a running round collapse into at most one extra round.
        /// </summary>
        private static AutoResetEvent areImportCards = new AutoResetEvent(false);
        private static AutoResetEvent areExportRecords = new AutoResetEvent(false);

        /// <summary>
        /// Initialize creates these threads. They are not marked as background threads, so they
        /// keep running until Stop aborts them.
        /// </summary>
        private Thread thrImportCards;
        private Thread thrExportRecords;

        /// <summary>
        /// A due time and period of Timeout.Infinite keep each timer idle until Change arms it.
        /// Config periods are in seconds, hence the ×1000.
        /// </summary>
        private Timer timerImportCards = new System.Threading.Timer(new TimerCallback(StartThrImport), null, Timeout.Infinite, Timeout.Infinite);
        /// <summary>
        /// Shares the StartThrExport callback with the early timer, so both timers wake the same
        /// export loop.
        /// </summary>
        private Timer timerExportRecords = new System.Threading.Timer(new TimerCallback(StartThrExport), null, Timeout.Infinite, Timeout.Infinite);
        /// <summary>
        /// StartEarlyExport arms this timer as a one-shot. StartEmergencyExport and StopTimers
        /// cancel it.
        /// </summary>
        private Timer earlyTimerExportRecords = new System.Threading.Timer(new TimerCallback(StartThrExport), null, Timeout.Infinite, Timeout.Infinite);

        /// <summary>
        /// This is the default message manager, and StartTimers replaces it with the one passed in.
        /// </summary>
        MessageManager mMan = Epte.Manager.MManS;

        /// <summary>
        /// DateTime.MinValue means no outage is in progress. The first failure sets it to the
        /// current time, and a success resets it.
        /// </summary>
        DateTime timeWhenExportDowned = DateTime.MinValue;
        /// <summary>
        /// exportFirstDown becomes true at the first failure. exportIsDown becomes true only once
        /// failures have lasted longer than emergencyTimeExport seconds.
        /// </summary>
        bool exportIsDown;
        bool exportFirstDown;
        Exception firstExportEx;
        /// <summary>
        /// Both values are in seconds. The emergency time is raised to at least 3600, and the
        /// interval is one sixth of it.
        /// </summary>
        int emergencyIntervalExport;
        int emergencyTimeExport;

        /// <summary>
        /// Outage state for import, kept the same way as the export fields above.
        /// </summary>
        DateTime timeWhenImportDowned = DateTime.MinValue;
        bool importIsDown;
        bool importFirstDown;
        Exception firstImportEx;
        int emergencyIntervalImport;
        int emergencyTimeImport;

        /// <summary>
        /// Konštruktor triedy TransferManager.
        /// </summary>
        public TransferManager()
        {
            // The threads start right away and wait. Nothing runs until a timer, or something
            // else, sets their event.
            Initialize();
        }

        /// <summary>
        /// Inicializuje a spustí vlákna.
        /// </summary>
        public void Initialize()
        {
            thrImportCards = new Thread(ImportCards);
            thrExportRecords = new Thread(ExportRecords);
            thrImportCards.Start();
            thrExportRecords.Start();
        }

        /// <summary>
        /// Inicializuje káždý časovač zvlášť.
        /// </summary>
        /// <param name="messageMan">objekt typu MessageManger, na zobrazenie správ</param>
        public void StartTimers(MessageManager messageMan)
        {
            // Restart passes the current mMan back in here, so the manager chosen last is kept.
            mMan = messageMan;
            StartImport();
            StartExport();
        }

        /// <summary>
        /// Inicializuje časovač pre import.
        /// </summary>
        public void StartImport()
        {
            // Example: a period of 300 gives 300000 ms, so the first import runs after 5 minutes
            // and then every 5 minutes. If auto import is off or the period is zero or less, the
            // timer keeps whatever state it had.
            int period = Epte.Manager.Config.AttendanceConfig.TimeAutoImport;
            if (Epte.Manager.Config.AttendanceConfig.SetAutoImport && period > 0)
            {
                timerImportCards.Change(period * 1000, period * 1000);
            }
        }

        /// <summary>
        /// Inicializuje časovač pre export.
        /// </summary>
        public void StartExport()
        {
            int period = Epte.Manager.Config.AttendanceConfig.TimeAutoExport;
            if (Epte.Manager.Config.AttendanceConfig.SetAutoExport && period > 0)
            {
                timerExportRecords.Change(period * 1000, period * 1000);
            }
        }

        /// <summary>
        /// Zastaví časovače a vlákna.
        /// </summary>
        public void Stop()
        {
            // The timers stop first, so that no new signals are queued while the threads are being
            // aborted.
            StopTimers();
            StopThrImport();
            StopThrExport();
        }

        /// <summary>
        /// Zastaví časovače a vlákna a znovu spustí vlákna a časovače.
        /// </summary>
        public void Restart()
        {
            // The outage fields are not reset here, and any event signal left pending can wake the
            // new thread at once.
            Stop();
            Initialize();
            StartTimers(mMan);
        }

        /// <summary>
        /// Zastaví časovače.
        /// </summary>
        public void StopTimers()
        {
            // A due time of Timeout.Infinite stops each timer but leaves the outage state
            // untouched.
            timerImportCards.Change(Timeout.Infinite, Timeout.Infinite);
            timerExportRecords.Change(Timeout.Infinite, Timeout.Infinite);
            earlyTimerExportRecords.Change(Timeout.Infinite, Timeout.Infinite);
        }

        /// <summary>
        /// Vypne zobrazovanie chýb a ostráni viditeľnosť chýb.
        /// </summary>
        public void DeleteErrors()
        {
            mMan.messageCollection.DeleteMessages(ErrorType.ExportRecords);
            mMan.messageCollection.DeleteMessages(ErrorType.ImportCards);
        }

        /// <summary>
        /// Volá metódu ImportCards vo vlákne.
        /// </summary>
        /// <param name="o">predáva objekt vlákna</param>
        public static void StartThrImport(Object o)
        {
            // Only signals the import thread, so the timer's callback returns at once and the
            // import runs on thrImportCards.
            areImportCards.Set();
        }

        /// <summary>
        /// Vykonáva import kariet v každom kole časovača, pri výnimke prechádza do núdzového režimu.
        /// </summary>
        public void ImportCards()
        {
            // The loop never exits by itself. Only aborting the thread ends it.
            while (true)
            {
                areImportCards.WaitOne();
                try
                {
                    ImportCardsNow();

                    mMan.messageCollection.DeleteMessages(ErrorType.ImportCards);
                    // Recovery steps run only when an outage was recorded. Otherwise the normal
                    // timer is left as it is.
                    if (importIsDown || importFirstDown)
                    {
                        // The timer is stopped before StartImport, so the emergency interval does
                        // not keep running when auto import is disabled.
                        timerImportCards.Change(Timeout.Infinite, Timeout.Infinite);
                        StartImport();
                        timeWhenImportDowned = DateTime.MinValue;

                        Epte.Manager.TraceSource.TraceData(TraceEventType.Error, 0, "IMPORT - Spojenie sa nadviazalo a casovace importu sa nastavili na hodnoty z configu.");
                        firstImportEx = null;
                        importIsDown = false;
                        importFirstDown = false;
                    }
                }
                catch (Exception ex)
                {
                    String info = "IMPORT - Dalsi neuspesny pokus o import kariet";
                    // A failure counts as the first of an outage when no outage start time is set.
                    if (timeWhenImportDowned == DateTime.MinValue)
                    {
                        info = "IMPORT - Prvy neuspesny pokus o import kariet.";
                        importFirstDown = true;
                        timeWhenImportDowned = DateTime.Now;
                        firstImportEx = ex;
                        emergencyTimeImport = Epte.Manager.Config.AttendanceConfig.EmergencyImportExportTime;
                        // Example: a configured 1800 is raised to 3600, which gives a 600-second
                        // emergency interval.
                        if (emergencyTimeImport < 3600)
                        {
                            emergencyTimeImport = 3600;
                        }
                        StartEmergencyImport();
                    }

                    TimeSpan ts = DateTime.Now - timeWhenImportDowned;
                    // Once more time than the emergency time has passed, the first exception
                    // replaces the current one, but only on the round where the state changes to
                    // down.
                    if (ts > TimeSpan.FromSeconds(emergencyTimeImport) && !importIsDown)
                    {
                        ex = firstImportEx;
                        importIsDown = true; 
                    }

                    // Failures before the transfer is flagged as down are only traced as
                    // Information.
                    if (importFirstDown && !importIsDown)
                    {
                        Epte.Manager.TraceSource.TraceData(TraceEventType.Information, 0, info, ex);
                    }

                    // Every failing round after that point wraps its exception and adds another
                    // error message.
                    if (importIsDown)
                    {
                        ex = new Exception("Nepodarilo sa importovať zamestnanecké karty z dochádzkového systému.", ex);
                        Epte.Manager.TraceSource.TraceData(TraceEventType.Error, 0, "IMPORT - ", ex);
                        mMan.messageCollection.AddMessage(new Message(ex.Message, TraceEventType.Error, ErrorType.ImportCards, ex));
                    }
                }
                // Runs after both success and failure, so cleared or newly added messages become
                // visible.
                mMan.ShowErrorMessages();
            }
        }

        /// <summary>
        /// Naštartuje časovačepre import v núdzovom režime.
        /// </summary>
        public void StartEmergencyImport()
        {
            // Example: 7200 gives a 1200-second interval. Because the caller raises values below
            // 3600, the 600 branch is reached only if this method is called in some other way.
            if (emergencyTimeImport >= 3600)
            {
                emergencyIntervalImport = emergencyTimeImport / 6;
            }
            else
            {
                emergencyIntervalImport = 600;
            }

            // The emergency interval is armed only when auto import is enabled.
            if (Epte.Manager.Config.AttendanceConfig.SetAutoImport)
            {
                timerImportCards.Change(emergencyIntervalImport * 1000, emergencyIntervalImport * 1000);
            }
        }

        /// <summary>
        /// rýchli import
        /// </summary>
        public void ImportCardsNow()
        {
            ExternDeviceManager edManager = new ExternDeviceManager();
            edManager.Import(new ExternExporter());

            // The timestamp is saved only when Import returned without throwing.
            Epte.Manager.Config.Style.LastCardsImport = DateTime.Now;
            Epte.Manager.Config.Style.Save();
        }

        /// <summary>
        /// Zastaví vlákno pre import.
        /// </summary>
        public void StopThrImport()
        {
            // Aborting a thread that is blocked in WaitOne ends its endless loop. The check skips
            // a null thread or one that is already aborted.
            if (thrImportCards != null && thrImportCards.ThreadState != System.Threading.ThreadState.Aborted)
            {
                thrImportCards.Abort();
            }
        }

        /// <summary>
        /// Volá metódu ExportRecords vo vlákne.
        /// </summary>
        /// <param name="o">predáva objekt vlákna</param>
        public static void StartThrExport(Object o)
        {
            // Signals the export thread, in the same way StartThrImport does for import.
            areExportRecords.Set();
        }

        /// <summary>
        /// Naštartuje pomocný časovač pre export.
        /// </summary>
        public void StartEarlyExport()
        {
            // The value is in seconds. If early export is disabled or the period is zero or less,
            // the early timer is left unchanged.
            int period = Epte.Manager.Config.AttendanceConfig.TimeEarlyExport;
            if (Epte.Manager.Config.AttendanceConfig.SetEarlyExport && period > 0)
            {
                // A period of Timeout.Infinite makes this fire once after the configured seconds.
                earlyTimerExportRecords.Change(period * 1000, Timeout.Infinite);
            }
        }

        /// <summary>
        /// Vykonáva export snímaní v každom kole časovača, pri výnimke prechádza do núdzového režimu.
        /// </summary>
        public void ExportRecords()
        {
            // Works like ImportCards, except that recovery is traced as Information and that
            // entering an outage also cancels the early timer.
            while (true)
            {
                areExportRecords.WaitOne();
                try
                {
                    ExportRecordsNow();

                    mMan.messageCollection.DeleteMessages(ErrorType.ExportRecords);
                    // Resets the export timer to its configured schedule only when an outage had
                    // been recorded.
                    if (exportIsDown || exportFirstDown)
                    {
                        timerExportRecords.Change(Timeout.Infinite, Timeout.Infinite);
                        StartExport();
                        timeWhenExportDowned = DateTime.MinValue;

                        Epte.Manager.TraceSource.TraceData(TraceEventType.Information, 0, "EXPORT - Spojenie sa nadviazalo a casovace sa nastavili na hodnoty z configu.");
                        firstExportEx = null;
                        exportIsDown = false;
                        exportFirstDown = false;
                    }
                }
                catch (Exception ex)
                {
                    String info = "EXPORT - Dalsi neuspesny pokus o export snimani.";
                    if (timeWhenExportDowned == DateTime.MinValue)
                    {
                        info = "EXPORT - Prvy neuspesny pokus o export snimani.";
                        exportFirstDown = true;
                        timeWhenExportDowned = DateTime.Now;
                        firstExportEx = ex;
                        emergencyTimeExport = Epte.Manager.Config.AttendanceConfig.EmergencyImportExportTime;
                        if (emergencyTimeExport < 3600)
                        {
                            emergencyTimeExport = 3600;
                        }
                        StartEmergencyExport();
                    }

                    TimeSpan ts = DateTime.Now - timeWhenExportDowned;
                    // After failures have lasted longer than emergencyTimeExport seconds, the
                    // first exception is kept for reporting and export is flagged as down.
                    if (ts > TimeSpan.FromSeconds(emergencyTimeExport) && !exportIsDown)
                    {
                        ex = firstExportEx;
                        exportIsDown = true;
                    }

                    if (exportFirstDown && !exportIsDown)
                    {
                        Epte.Manager.TraceSource.TraceData(TraceEventType.Information, 0, info, ex);
                    }

                    // Once export is down, every failing round adds a new ExportRecords error
                    // message.
                    if (exportIsDown)
                    {
                        ex = new Exception("Nepodarilo sa exportovať snímania do dochádzkového systému.", ex);
                        Epte.Manager.TraceSource.TraceData(TraceEventType.Error, 0, "EXPORT - ", ex);
                        mMan.messageCollection.AddMessage(new Message(ex.Message, TraceEventType.Error, ErrorType.ExportRecords, ex));
                    }
                }
                mMan.ShowErrorMessages();
            }
        }

        /// <summary>
        /// Rýchy export
        /// </summary>
        public void ExportRecordsNow()
        {
            ExternDeviceManager edManager = new ExternDeviceManager();
            edManager.Export(new ExternImporter());

            // Written only after Export returned without throwing.
            Epte.Manager.Config.Style.LastRecordsExport = DateTime.Now;
            Epte.Manager.Config.Style.Save();
        }

        /// <summary>
        /// Zastaví vlákno pre export.
        /// </summary>
        public void StopThrExport()
        {
            // The same checks as StopThrImport, applied to the export thread.
            if (thrExportRecords != null && thrExportRecords.ThreadState != System.Threading.ThreadState.Aborted)
            {
                thrExportRecords.Abort();
            }
        }

        /// <summary>
        /// Vypne pomocný časovač a spustí časovač pre export v núdzovom režime.
        /// </summary>
        public void StartEmergencyExport()
        {
            // Cancels a pending one-shot early export, so that during an outage only the emergency
            // interval drives retries.
            earlyTimerExportRecords.Change(Timeout.Infinite, Timeout.Infinite);
            if (emergencyTimeExport >= 3600)
            {
                emergencyIntervalExport = emergencyTimeExport / 6;
            }
            else
            {
                emergencyIntervalExport = 600;
            }

            // Armed when either auto or early export is enabled, so a setup that uses only early
            // export still retries.
            if (Epte.Manager.Config.AttendanceConfig.SetAutoExport || Epte.Manager.Config.AttendanceConfig.SetEarlyExport)
            {
                timerExportRecords.Change(emergencyIntervalExport * 1000, emergencyIntervalExport * 1000);
            }
        }
    }
}
