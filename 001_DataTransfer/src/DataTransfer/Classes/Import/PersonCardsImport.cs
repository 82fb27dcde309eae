using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import kariet zamestnancov zo súboru XML.
    /// </summary>
    public class PersonCardsImport : IImport
    {
        TaskManager taskManager;

        public PersonCardsImport(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import kariet zamestnancov zo súboru XML ešte nie je implementovaný.");
        }
    }
}
