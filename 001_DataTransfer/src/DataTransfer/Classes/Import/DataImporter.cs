/*
 * Reads space-separated text files written by the DataImporter exporter from the task's source
 * device directory. It uses CPT1Reader.GetFiles with the default pattern "DataImporter *.txt" and
 * feeds the collected records through the backup, export and end-of-export events. File order,
 * failure handling and optional file deletion work as in CPT1Reader. All three events need
 * handlers before ImportData runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DataTransfer.Classes.Data;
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

        /// <summary>
        /// Prečíta súbory DataImporter-a (predvolene "DataImporter *.txt") v adresári zariadenia; riadok je
        /// "kód zašifrovaný_kód smer funkcia čas" tak, ako ho píše <see cref="Export.DataImporter"/>.
        /// Po exporte súbory vymaže, ak to úloha chce.
        /// </summary>
        public bool ImportData()
        {
            Device device = taskManager.Task.DeviceSource;
            RecordCollection records = new RecordCollection();
            List<FileInfo> files = CPT1Reader.GetFiles(device, "DataImporter *.txt");
            foreach (FileInfo file in files)
            {
                foreach (string line in File.ReadAllLines(file.FullName))
                {
                    if (line.Trim().Length == 0)
                        continue;
                    // Splitting into at most five parts keeps everything after the fourth space in
                    // parts[4], so a time that contains spaces stays whole. A line with fewer than
                    // five fields throws.
                    string[] parts = line.Split(new char[] { ' ' }, 5);
                    Record rec = new Record();
                    rec.Code = parts[0];
                    // Enum.Parse accepts either a Direction name or its numeric value.
                    rec.Direction = (Direction)Enum.Parse(typeof(Direction), parts[2]);
                    rec.FunctionNo = int.Parse(parts[3]);
                    // DateTime.Parse uses the current culture, so the time text must be in a
                    // format that this culture can read.
                    rec.Time = DateTime.Parse(parts[4]);
                    rec.DeviceName = device.Name;
                    rec.DeviceType = device.DeviceType;
                    records.Add(rec);
                }
            }
            if (records.Count > 0)
            {
                DataImportEventArgs e = new DataImportEventArgs(records, typeof(RecordCollection), taskManager, DateTime.Now);
                if (!SaveDataToStorage(e))
                    throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");
                if (!ExportData(e))
                    return false;
                EndExport(e);
            }
            if (taskManager.Task.DeleteRecordsAfterImport)
                files.ForEach(f => f.Delete());
            return true;
        }
    }
}
