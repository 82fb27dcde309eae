using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import snímaní z terminálu CipherLab 5100 (EECP).
    /// </summary>
    public class EECPReader : IImport
    {
        TaskManager taskManager;

        public EECPReader(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import snímaní z terminálu CipherLab 5100 (EECP) ešte nie je implementovaný.");
        }
    }
}
