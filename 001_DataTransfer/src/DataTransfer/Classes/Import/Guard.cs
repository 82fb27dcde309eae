/*
 * Reads stored attendance records from an iGuard terminal through the CommIGuard library and turns
 * each into the program's own Record. The whole batch is then handed to the subscribers of three
 * events in a fixed order: save a backup, export, finish. The TaskManager given to the constructor
 * supplies the source device and travels with the batch in the event arguments. A null result from
 * the terminal is an error, while an empty one ends the import as a success with no event raised.
 */
using System;
using System.Collections.Generic;
using CommIGuard;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using Record = DataTransfer.Classes.Data.Record;
using Direction = DataTransfer.Classes.Data.Direction;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import snímaní z terminálu iGuard.
    /// </summary>
    public class Guard : IImport
    {
        TaskManager taskManager;

        public Guard(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        /// <summary>
        /// Prečíta snímania za nastavený počet dní dozadu, uloží ich do zálohy a exportuje.
        /// </summary>
        public bool ImportData()
        {
            Device device = taskManager.Task.DeviceSource;
            DateTime timeOfImport = DateTime.Now;
            // The device settings must be GuardSettings, otherwise the cast throws
            // InvalidCastException before anything is read.
            List<CommIGuard.Record> read = new CommIGuard.Guard((GuardSettings)device.DeviceSetting).ReadRecords();
            if (read == null)
                throw new Exception("Zariadenie iGuard " + device.Name + " nevrátilo záznamy.");
            if (read.Count == 0)
                return true;
            RecordCollection records = new RecordCollection();
            foreach (CommIGuard.Record rec in read)
                records.Add(new Record() { Code = rec.Code, Time = rec.Time, Direction = (Direction)(int)rec.Direction, FunctionNo = rec.FunctionNo, DeviceName = device.Name, DeviceType = device.DeviceType });
            // timeOfImport was taken before the read, so the batch carries the moment the import
            // started.
            DataImportEventArgs e = new DataImportEventArgs(records, typeof(RecordCollection), taskManager, timeOfImport);
            // A failed backup stops the import with an exception before anything is exported.
            if (!SaveDataToStorage(e))
                throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");
            // A failed export returns false and skips EndExport.
            if (!ExportData(e))
                return false;
            EndExport(e);
            return true;
        }
    }
}
