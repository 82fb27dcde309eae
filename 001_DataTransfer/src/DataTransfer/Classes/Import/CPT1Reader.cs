using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import zo súboru CPT1.
    /// </summary>
    public class CPT1Reader : IImport
    {
        TaskManager taskManager;

        public CPT1Reader(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import zo súboru CPT1 ešte nie je implementovaný.");
        }
    }
}
