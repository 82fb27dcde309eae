using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Zdroj systémového času pre nastavenie času zariadení.
    /// </summary>
    public class DateTimeGenerator : IImport
    {
        TaskManager taskManager;

        public DateTimeGenerator(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Zdroj systémového času pre nastavenie času zariadení ešte nie je implementovaný.");
        }
    }
}
