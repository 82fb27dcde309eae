using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import zo súboru DataImporter.
    /// </summary>
    public class DataImporter : IImport
    {
        TaskManager taskManager;

        public DataImporter(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import zo súboru DataImporter ešte nie je implementovaný.");
        }
    }
}
