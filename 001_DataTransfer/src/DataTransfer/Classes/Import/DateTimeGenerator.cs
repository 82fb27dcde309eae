using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Zdroj systémového času pre úlohu nastavenia času.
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

        /// <summary>
        /// Odovzdá exportéru aktuálny systémový čas (dáta typu <see cref="DateTime"/>), ktorý nastaví zariadeniu.
        /// </summary>
        public bool ImportData()
        {
            DateTime now = DateTime.Now;
            DataImportEventArgs e = new DataImportEventArgs(now, typeof(DateTime), taskManager, now);
            if (!ExportData(e))
                return false;
            EndExport(e);
            return true;
        }
    }
}
