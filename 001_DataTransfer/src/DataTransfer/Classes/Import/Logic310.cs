using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import snímaní z terminálu Logic 310.
    /// </summary>
    public class Logic310 : IImport
    {
        TaskManager taskManager;

        public Logic310(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import snímaní z terminálu Logic 310 ešte nie je implementovaný.");
        }
    }
}
