using System;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import zo vzdialeného servera DataReader.
    /// </summary>
    public class WDevice : IImport
    {
        TaskManager taskManager;

        public WDevice(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        public bool ImportData()
        {
            throw new NotImplementedException("Import zo vzdialeného servera DataReader ešte nie je implementovaný.");
        }
    }
}
