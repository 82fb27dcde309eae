/*
 * Implements the IPacket service contract that ServerServiceHost publishes, so remote clients can
 * check, import and export a task's data by the task's name. Each call looks the task up in the
 * current server's Transfer configuration and builds a fresh TaskManager. It then passes the work
 * to that manager's importer, which must implement IWImport, or to its exporter. Every exception
 * is handed to ThrowEx, which logs it on this machine and throws a wrapped exception back to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Import;
using DataTransfer.Classes.Global;
using System.Diagnostics;
using System.ServiceModel;
using DataTransfer.Classes.Export;

namespace DataTransfer.Classes.Service
{
    /// <summary>
    /// Balíček na prenos inštancie triedy WDataImportEventArgs.
    /// </summary>
    public class Packet : IPacket
    {
        /// <summary>
        /// Konštruktor triedy.
        /// </summary>
        public Packet()
        {
        }

        /// <summary>
        /// Zisťuje, či na serveri sú nejaké záznamy, ktoré čakajú na vyzdvihnutie.
        /// </summary>
        /// <param name="taskName"></param>
        /// <returns></returns>
        public bool IsData(string taskName)
        {
            GlobalDataTransfer.HandleMessage("Server - zistenie, či je potrebný import", TraceEventType.Information);

            try
            {
                // A new TaskManager is built on every call, so IsData, ImportData and EndImport
                // share nothing here except the task name.
                TaskManager tm = GetTaskManager(taskName);

                if (tm == null)
                    throw new Exception("Požadovaná úloha '" + taskName + "' sa nenašla.");

                // Only importers implementing IWImport support remote calls. Any other device type
                // is rejected with its name in the message.
                if (!(tm.Importer is IWImport))
                    throw new Exception("Zariadenie '" + tm.Task.DeviceSource.Name + "' nepodporuje vzdialený import.");

                return (tm.Importer as IWImport).IsData();
            }
            catch (Exception ex)
            {
                ThrowEx(ex);
            }
            // Reached only to satisfy the compiler, because ThrowEx always throws for the non-null
            // exception a catch provides.
            return false;
        }

        /// <summary>
        /// Ukončenie importu, zmaže staré dáta na zariadení.
        /// </summary>
        /// <param name="taskName"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool EndImport(string taskName, object id)
        {
            GlobalDataTransfer.HandleMessage("Server - požiadavka na ukončenie importu", TraceEventType.Information);

            try
            {
                TaskManager tm = GetTaskManager(taskName);

                if (tm == null)
                    throw new Exception("Požadovaná úloha '" + taskName + "' sa nenašla.");

                if (!(tm.Importer is IWImport))
                    throw new Exception("Zariadenie '" + tm.Task.DeviceSource.Name + "' nepodporuje vzdialený import.");

                // The id received from the client is passed to the importer unchanged.
                return (tm.Importer as IWImport).EndImport(id);
            }
            catch (Exception ex)
            {
                ThrowEx(ex);
            }
            return false;
        }

        /// <summary>
        /// Import dát.
        /// </summary>
        /// <returns></returns>
        public WDataImportEventArgs ImportData(string taskName)
        {
            GlobalDataTransfer.HandleMessage("Server - požiadavka na import", TraceEventType.Information);

            try
            {
                TaskManager tm = GetTaskManager(taskName);

                if (tm == null)
                    throw new Exception("Požadovaná úloha '" + taskName + "' sa nenašla.");

                if (!(tm.Importer is IWImport))
                    throw new Exception("Zariadenie '" + tm.Task.DeviceSource.Name + "' nepodporuje vzdialený import.");

                var result = (tm.Importer as IWImport).ImportData(null);
                // If the importer left Id unset, it is taken from the carried collection. It stays
                // null when the packet carries neither collection.
                result.Id = result.Id ?? result.GetId();
                return result;
            }
            catch (Exception ex)
            {
                ThrowEx(ex);
            }
            return null;
        }

        /// <summary>
        /// Metoda, ktora vrati prislusnu instanciu task manazera, ktory zodpligda za realizaciu zvolenej tasky
        /// </summary>
        /// <param name="taskName"></param>
        /// <returns></returns>
        private TaskManager GetTaskManager(string taskName)
        {
            Transfer tf = Server.CurrentServer.Transfer;
            // Each lookup gets its own new Storage, which is handed to the TaskManager.
            Storage storage = new Storage();

            TaskManager tm = null;
            // This is a linear scan that skips null entries, and the first task whose name matches
            // exactly wins. When nothing matches it returns null, which every caller turns into a
            // "not found" exception.
            foreach (Task task in tf.Config.TaskCollection)
            {
                if (task != null)
                    if (task.Name == taskName)
                    {
                        tm = new TaskManager(task, storage);
                        break;
                    }
            }
            return tm;
        }

        /// <summary>
        /// Export dát.
        /// </summary>
        /// <param name="taskName"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool ExportData(string taskName, WDataImportEventArgs e)
        {
            try
            {
                GlobalDataTransfer.HandleMessage("Server - požiadavka export", TraceEventType.Information);

                TaskManager tm = GetTaskManager(taskName);

                if (tm == null)
                    throw new Exception("Požadovaná úloha '" + taskName + "' sa nenašla.");

                // GetData prefers the person-card collection over the record collection. If the
                // packet carries neither, GetType on null throws, and the client receives that
                // error through ThrowEx.
                DataImportEventArgs de = new DataImportEventArgs(e.GetData(),
                    e.GetData().GetType(), tm, e.TimeOfImport);

                return tm.Exporter.Export(de);
            }
            catch (Exception ex)
            {
                ThrowEx(ex);
            }
            return false;
        }

        /// <summary>
        /// Ukončenie exportu.
        /// </summary>
        /// <param name="taskName"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool EndExport(string taskName, object id)
        {
            try
            {
                GlobalDataTransfer.HandleMessage("Server - požiadavka na ukončenie exportu", TraceEventType.Information
                );

                TaskManager tm = GetTaskManager(taskName);

                if (tm == null)
                    throw new Exception("Požadovaná úloha '" + taskName + "' sa nenašla.");

                // The exporter's EndExport receives null rather than the id argument.
                return tm.Exporter.EndExport(null);
            }
            catch (Exception ex)
            {
                ThrowEx(ex);
            }
            return false;
        }

        /// <summary>
        /// Overenie dostupnosti spojenia.
        /// </summary>
        /// <returns></returns>
        public string TestCommunication()
        {
            try
            {
                // The reply is the assembly version, so a successful call both confirms the
                // connection and tells the client the server's version.
                return String.Format("{0}", GetType().Assembly.GetName().Version.ToString());
            }
            catch (Exception ex)
            {
                ThrowEx(ex);
            }
            return null;
        }

        /// <summary>
        /// Runs the named tasks and activities on the shared Transfer. A null or empty error list
        /// means success. Otherwise the errors are joined with spaces into a MessageException,
        /// which ThrowEx then logs and wraps.
        /// </summary>
        public bool RunTransfer(List<string> tasks, List<string> activities)
        {
            try
            {
                Transfer tr = Server.CurrentServer.Transfer;
                var processErrList = tr.TransferData(tasks, activities);

                if ((processErrList == null) || (processErrList.Count == 0))
                    return true;

                throw new MessageException(
                    GlobalClass.Join(processErrList, " "), 
                    TraceEventType.Error, 
                    true);

            }
            catch (Exception ex)
            {
                ThrowEx(ex);
            }
            return false;
        }

        /// <summary>
        /// A null argument returns silently. Otherwise the exception is logged here and a new
        /// exception is thrown with the original as its InnerException. Its message is framed by
        /// "|**| ", so a message "X" becomes "|**| X|**| ".
        /// </summary>
        public static void ThrowEx(Exception ex)
        {
            if (ex == null)
                return;

            // vypis zaznamu o chybe na pracovnu stanici
            GlobalDataTransfer.HandleException(ex, false);

            throw new Exception(String.Format("{1}{0}{1}", ex.Message, "|**| "), ex);
        }
    }
}
