/*
 * Hands the import over to the external importer registered in ExternDeviceManager and forwards
 * its events to this object's subscribers, with the current task attached. The same importer also
 * serves the IWImport members for remote pickup. Each of these members goes through the Importer
 * property, so the task is set before every call.
 */
using System;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Service;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import z externého zariadenia: dáta dodá importér externého programu
    /// (<see cref="ExternDeviceManager.ExternImporter"/>), aj pre vzdialené vyzdvihnutie cez server.
    /// </summary>
    public class ExternDevice : IImport, IWImport
    {
        TaskManager taskManager;

        public ExternDevice(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        /// <summary>
        /// Importér externého programu, nastavený na túto úlohu.
        /// </summary>
        IExternImporter Importer
        {
            get
            {
                // The importer is a shared static instance, so each access reassigns its
                // TaskManager to this task.
                IExternImporter importer = ExternDeviceManager.ExternImporter;
                if (importer == null)
                    throw new Exception("Externý importér nie je nastavený.");
                importer.TaskManager = taskManager;
                return importer;
            }
        }

        /// <summary>
        /// Spustí import externého programu; jeho udalosti sa posielajú ďalej s touto úlohou.
        /// </summary>
        public bool ImportData()
        {
            IExternImporter importer = Importer;
            // Each forwarder returns true when nobody is subscribed, so a missing handler does not
            // stop the external import.
            ExternDataImportEventHandler save = e => SaveDataToStorage == null || SaveDataToStorage(WithTask(e));
            ExternDataImportEventHandler export = e => ExportData == null || ExportData(WithTask(e));
            ExternDataImportEventHandler end = e => EndExport == null || EndExport(WithTask(e));
            importer.SaveDataToStorage += save;
            importer.ExportData += export;
            importer.EndExport += end;
            try
            {
                return importer.ImportData();
            }
            finally
            {
                // The forwarders are detached even when ImportData throws, so later runs on the
                // shared importer do not fire this object's events again.
                importer.SaveDataToStorage -= save;
                importer.ExportData -= export;
                importer.EndExport -= end;
            }
        }

        ExternDataImportEventArgs WithTask(ExternDataImportEventArgs e)
        {
            // The argument object is changed in place, so the external importer also sees the new
            // TaskManager.
            e.TaskManager = taskManager;
            return e;
        }

        public WDataImportEventArgs ImportData(object condition)
        {
            return Importer.ImportData(condition);
        }

        public bool IsData()
        {
            return Importer.IsData();
        }

        public bool EndImport(object id)
        {
            return Importer.EndImport(id);
        }
    }
}
