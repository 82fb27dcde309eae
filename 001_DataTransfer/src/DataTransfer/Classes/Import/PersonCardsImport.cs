/*
 * Picks the most recently written XML file from the task's source device directory, reads it as a
 * PersonCardCollection and passes it through the task's three events in order: a backup through
 * SaveDataToStorage, then ExportData, then EndExport. All three share one DataImportEventArgs
 * instance.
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
    /// Import kariet zamestnancov zo súboru XML.
    /// </summary>
    public class PersonCardsImport : IImport
    {
        TaskManager taskManager;

        public PersonCardsImport(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        /// <summary>
        /// Súbor kariet je úplný zoznam osôb, preto sa exportuje len najnovší súbor (predvolene *.xml,
        /// tvar z <see cref="Export.PersonCardsExport"/>) v adresári zariadenia.
        /// </summary>
        public bool ImportData()
        {
            // No files counts as success, and nothing is exported.
            List<FileInfo> files = CPT1Reader.GetFiles(taskManager.Task.DeviceSource, "*.xml");
            if (files.Count == 0)
                return true;
            // Ascending by write time, so the last element is the newest: files written at 08:00
            // and 09:00 give index Count-1 = the 09:00 file.
            files.Sort((a, b) => a.LastWriteTimeUtc.CompareTo(b.LastWriteTimeUtc));
            PersonCardCollection persons = (PersonCardCollection)Serialization.Deserialize(files[files.Count - 1].FullName, typeof(PersonCardCollection));
            DataImportEventArgs e = new DataImportEventArgs(persons, typeof(PersonCardCollection), taskManager, DateTime.Now);
            // A failed backup throws instead of returning false, so export never starts without a
            // backup.
            if (!SaveDataToStorage(e))
                throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");
            // EndExport runs only after a successful export.
            if (!ExportData(e))
                return false;
            EndExport(e);
            return true;
        }
    }
}
