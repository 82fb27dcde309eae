using System;
using System.IO;
using System.Linq;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using Tools.Xml.Serialization;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Obnovenie dát zo zálohy (<see cref="Storage"/>).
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

        /// <summary>
        /// Znovu exportuje zálohy typu úlohy (snímania alebo karty) v poradí, v akom vznikli. Zálohy sa
        /// čítajú z adresára zariadenia, ak je nastavený, inak z <see cref="Storage.BackupPath"/>; zostávajú
        /// na mieste.
        /// </summary>
        public bool ImportData()
        {
            Device device = taskManager.Task.DeviceSource;
            DirectoryInfo dir = device.DirOrFile.GetDirectoryInfo() ?? Storage.BackupPath;
            if (!dir.Exists)
                return true;
            Type type = taskManager.Task.TaskType == TaskType.PersonCards ? typeof(PersonCardCollection) : typeof(RecordCollection);
            foreach (FileInfo file in dir.GetFiles(type.Name + "_*.xml").OrderBy(f => f.Name, StringComparer.Ordinal))
            {
                DataImportEventArgs e = new DataImportEventArgs(Serialization.Deserialize(file.FullName, type), type, taskManager, DateTime.Now);
                if (!ExportData(e))
                    return false;
                EndExport(e);
            }
            return true;
        }
    }
}
