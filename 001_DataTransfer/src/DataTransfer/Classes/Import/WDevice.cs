using System;
using DataTransfer.Classes.Global;
using DataTransfer.Classes.Service;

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

        /// <summary>
        /// Vyzdvihuje dáta úlohy servera (WDeviceNameSource), kým nejaké má. Každú dávku uloží,
        /// exportuje a až potom potvrdí serveru (EndImport), ktorý ju u seba zmaže.
        /// Snímania sa vyzdvihujú po dávkach, ostatné dáta (osoby) raz.
        /// </summary>
        public bool ImportData()
        {
            Task task = taskManager.Task;
            Client client = new Client(task.DeviceSource);
            try
            {
                string taskName = task.WDeviceNameSource;
                while (client.IsData(taskName))
                {
                    WDataImportEventArgs w = client.ImportData(taskName);
                    object data = w == null ? null : w.GetData();
                    if (data == null)
                        break;
                    w.SetId(w.Id);

                    DataImportEventArgs e = new DataImportEventArgs(data, data.GetType(), taskManager, w.TimeOfImport);
                    if (SaveDataToStorage != null && !SaveDataToStorage(e))
                        return false;
                    if (ExportData != null && !ExportData(e))
                        return false;
                    if (EndExport != null && !EndExport(e))
                        return false;
                    if (!client.EndImport(taskName, w.Id))
                        return false;

                    if (task.TaskType != TaskType.Records)
                        break;
                }
                return true;
            }
            finally
            {
                client.Close();
            }
        }
    }
}
