using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import z externého zariadenia.
    /// </summary>
    public class ExternDevice : IImport
    {
        TaskManager taskManager;

        public ExternDevice(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import z externého zariadenia ešte nie je implementovaný.");
        }
    }
}
