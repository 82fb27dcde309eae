/*
 * Imports records from the XML files that CPT1Reader.GetFiles finds for the source device. Each
 * file is deserialized into a RecordCollection, and all of them are merged into one batch. That
 * batch goes once through the backup, export and finish events, exactly as in the terminal
 * importers. Afterwards the files are deleted when the task's DeleteRecordsAfterImport is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using Tools.Xml.Serialization;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import snímaní zo súborov XML.
    /// </summary>
    public class RecordsImport : IImport
    {
        TaskManager taskManager;

        public RecordsImport(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        /// <summary>
        /// Prečíta súbory snímaní (predvolene *.xml, tvar zo <see cref="Export.RecordsExport"/>) v adresári
        /// zariadenia, exportuje ich a po exporte súbory vymaže, ak to úloha chce.
        /// </summary>
        public bool ImportData()
        {
            Device device = taskManager.Task.DeviceSource;
            RecordCollection records = new RecordCollection();
            List<FileInfo> files = CPT1Reader.GetFiles(device, "*.xml");
            // All files are read before any event is raised. A file that fails to deserialize
            // throws, so nothing is exported or deleted.
            foreach (FileInfo file in files)
                records.AddRange((RecordCollection)Serialization.Deserialize(file.FullName, typeof(RecordCollection)));
            // With no records the events are skipped, but the deletion step below still runs.
            if (records.Count > 0)
            {
                DataImportEventArgs e = new DataImportEventArgs(records, typeof(RecordCollection), taskManager, DateTime.Now);
                if (!SaveDataToStorage(e))
                    throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");
                // Returning false here skips the deletion, so the files remain and are read again
                // on the next run.
                if (!ExportData(e))
                    return false;
                EndExport(e);
            }
            // Deletes every file that was read, including those that held no records.
            if (taskManager.Task.DeleteRecordsAfterImport)
                files.ForEach(f => f.Delete());
            return true;
        }
    }
}
