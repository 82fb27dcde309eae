using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import snímaní zo súboru XML.
    /// </summary>
    public class RecordsImport : IImport
    {
        TaskManager taskManager;

        public RecordsImport(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import snímaní zo súboru XML ešte nie je implementovaný.");
        }
    }
}
