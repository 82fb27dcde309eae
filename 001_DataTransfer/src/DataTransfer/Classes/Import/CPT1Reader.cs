/*
 * Reads fixed-width text files from the task's source device directory into one record collection
 * and passes it through the three events in order: backup, then export, then end of export.
 * GetFiles chooses and orders the files, and DataImporter reuses it with its own default pattern.
 * Handlers must be attached to all three events before ImportData runs, because it invokes them
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import zo súboru CPT1.
    /// </summary>
    public class CPT1Reader : IImport
    {
        TaskManager taskManager;

        public CPT1Reader(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        /// <summary>
        /// Prečíta súbory CPT1 (predvolene *.dat) v adresári zariadenia; riadok je
        /// yyMMddHHmmss, 10 znakov kódu karty, smer (1 príchod, 2 odchod) a dvojciferné číslo funkcie.
        /// Po exporte súbory vymaže, ak to úloha chce.
        /// </summary>
        public bool ImportData()
        {
            Device device = taskManager.Task.DeviceSource;
            RecordCollection records = new RecordCollection();
            List<FileInfo> files = GetFiles(device, "*.dat");
            foreach (FileInfo file in files)
            {
                foreach (string line in File.ReadAllLines(file.FullName))
                {
                    if (line.Trim().Length == 0)
                        continue;
                    Record rec = new Record();
                    // The columns are fixed: characters 0–11 hold the timestamp, 12–21 the card
                    // code, 22 the direction and 23 onward the function number. A malformed line
                    // throws and stops the whole import before anything is backed up.
                    rec.Time = DateTime.ParseExact(line.Substring(0, 12), "yyMMddHHmmss", CultureInfo.InvariantCulture);
                    // Two zeros are prepended, which turns the 10-character code into 12
                    // characters.
                    rec.Code = "00" + line.Substring(12, 10);
                    // '1' gives Into, '2' gives OutOf, and any other character, such as '0', gives
                    // Undefined.
                    rec.Direction = line[22] == '1' ? Direction.Into : line[22] == '2' ? Direction.OutOf : Direction.Undefined;
                    rec.FunctionNo = int.Parse(line.Substring(23).Trim());
                    rec.DeviceName = device.Name;
                    rec.DeviceType = device.DeviceType;
                    records.Add(rec);
                }
            }
            if (records.Count > 0)
            {
                DataImportEventArgs e = new DataImportEventArgs(records, typeof(RecordCollection), taskManager, DateTime.Now);
                // A failed backup throws. A failed export returns false and leaves the files in
                // place for the next run.
                if (!SaveDataToStorage(e))
                    throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");
                if (!ExportData(e))
                    return false;
                EndExport(e);
            }
            // Deletion happens only after a successful export, and also when the files held no
            // records.
            if (taskManager.Task.DeleteRecordsAfterImport)
                files.ForEach(f => f.Delete());
            return true;
        }

        /// <summary>
        /// Súbory v adresári zariadenia podľa povolenej prípony (inak podľa defaultPattern), zoradené podľa mena.
        /// </summary>
        internal static List<FileInfo> GetFiles(Device device, string defaultPattern)
        {
            DirectoryInfo dir = device.DirOrFile.GetDirectoryInfo();
            if (dir == null || !dir.Exists)
                throw new Exception("Adresár zariadenia " + device.Name + " neexistuje.");
            string pattern = string.IsNullOrEmpty(device.DirOrFile.FileExtension) ? defaultPattern : device.DirOrFile.FileExtension;
            return dir.GetFiles(pattern).OrderBy(f => f.Name, StringComparer.Ordinal).ToList();
        }
    }
}
