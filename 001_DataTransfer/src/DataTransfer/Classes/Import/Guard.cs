using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import snímaní z terminálu iGuard.
    /// </summary>
    public class Guard : IImport
    {
        TaskManager taskManager;

        public Guard(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import snímaní z terminálu iGuard ešte nie je implementovaný.");
        }
    }
}
