using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import kariet zamestnancov z databázy dochádzky.
    /// </summary>
    public class CheckPointDB : IImport
    {
        TaskManager taskManager;

        public CheckPointDB(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import kariet zamestnancov z databázy dochádzky ešte nie je implementovaný.");
        }
    }
}
