using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import dát zo zálohy (obnovenie).
    /// </summary>
    public class RestoreBackup : IImport
    {
        TaskManager taskManager;

        public RestoreBackup(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import dát zo zálohy (obnovenie) ešte nie je implementovaný.");
        }
    }
}
