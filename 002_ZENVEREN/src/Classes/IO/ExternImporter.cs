/*
 * Moves attendance records or person cards out of the local SQL Compact store, choosing by
 * TaskManager.Task.TaskType and throwing for any other type, so TaskManager must be assigned
 * before any call. ImportData() pushes records one at a time through SaveDataToStorage and then
 * ExportData, deleting each local row only after both handlers succeed, and then hands the whole
 * batch to EndExport. ImportData(object) instead returns just the first record, tagged with its
 * Id, which the caller later passes to EndImport to delete that row. For person tasks, both import
 * paths build their data with GetPersons, and IsData reports whether anything is waiting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.Classes.Global;
using ZENVEREN.Classes.Manager;
using DataTransfer.Classes.Data;

namespace ZENVEREN.Classes.IO
{
    /// <summary>
    /// Predstavuje objekt pre import dát pre externý program(MySql).
    /// </summary>
    public class ExternImporter : DataTransfer.Classes.Import.IExternImporter
    {
        /// <summary>
        /// Predstavuje spravcu externého importu.
        /// </summary>
        private DataTransfer.Classes.Global.TaskManager taskManager = null;

        /// <summary>
        /// Predstavuje spravcu externého importu.
        /// </summary>
        public DataTransfer.Classes.Global.TaskManager TaskManager
        {
            // Every public method reads Task.TaskType through this property, so it must be set
            // before the first call or those methods throw NullReferenceException.
            get { return taskManager; }
            set { taskManager = value; }
        }

        #region IExternImporter Members

        /// <summary>
        /// Udalosť vyvolaná po dáti sú naimportované z DB.
        /// </summary>
        public event DataTransfer.Classes.Import.ExternDataImportEventHandler SaveDataToStorage;

        /// <summary>
        /// Udalosť vyvolaná po dáti sú naimportované z DB.
        /// </summary>
        public event DataTransfer.Classes.Import.ExternDataImportEventHandler ExportData;

        /// <summary>
        /// Udalosť vyvolaná po importe dát z DB.
        /// </summary>
        public event DataTransfer.Classes.Import.ExternDataImportEventHandler EndExport;

        /// <summary>
        /// Vyvolá import záznamov zo SQL Compact do nadradeného systému.
        /// </summary>
        /// <returns>Hodnota či akcia bola úspešná.</returns>
        public bool ImportData()
        {
            // Record tasks stream the records table through all three events; person tasks go to
            // the branch below.
            if (TaskManager.Task.TaskType == TaskType.Record)
            {
                // vyberiem záznamy z databázy
                Classes.Data.RecordCollection recordCollections = Manager.Manager.SqlCe.GetRecordCollection("select * from records");

                // pre archiváciu
                DataTransfer.Classes.Data.RecordCollection archivedRecords = new DataTransfer.Classes.Data.RecordCollection();
                // Captured once, so every per-record event and the final EndExport carry the same
                // start time.
                DateTime startTime = DateTime.Now;

                // transformácia dát
                foreach (Classes.Data.Record rec in recordCollections)
                {
                    // Each record gets its own one-item collection, so a handler that fails stops
                    // the import at that record; rows handled before it are already deleted and
                    // rows after it stay in the table.
                    DataTransfer.Classes.Data.RecordCollection oneRecordColl = new DataTransfer.Classes.Data.RecordCollection();
                    // An empty DeviceName falls back to the configured terminal name, so "" or
                    // null becomes that name while a filled name is kept; the device type is fixed
                    // to EPTE_terminal.
                    DataTransfer.Classes.Data.Record oneRecord = new DataTransfer.Classes.Data.Record(rec.Code,
                                                                                                       rec.Time,
                                                                                                       rec.Direction,
                                                                                                       rec.Reason,
                                                                                                       (string.IsNullOrEmpty(rec.DeviceName)) ? Manager.Manager.Config.AttendanceConfig.TerminalName : rec.DeviceName,
                                                                                                       DataTransfer.Classes.Global.DeviceType.EPTE_terminal,
                                                                                                       0,
                                                                                                       0);
                    // The same Record instance goes into both the per-record collection and the
                    // archive batch sent later to EndExport.
                    oneRecordColl.Add(oneRecord);

                    // pre archiváciu
                    archivedRecords.Add(oneRecord);

                    // data pre event uloženia do úložiska
                    DataTransfer.Classes.Import.ExternDataImportEventArgs e = new DataTransfer.Classes.Import.ExternDataImportEventArgs(oneRecordColl, typeof(DataTransfer.Classes.Data.RecordCollection), startTime, null);

                    // Uloženie do úložiska
                    if (SaveDataToStorage != null)
                    {
                        // A false from storage aborts the whole import with false; the current row
                        // is not deleted and EndExport is not raised.
                        if (!SaveDataToStorage(e))
                        {
                            return false;
                        }

                        // Exportovanie dát
                        if (ExportData != null)
                        {
                            // The local row is deleted only when both SaveDataToStorage and
                            // ExportData have subscribers and both return true; with no ExportData
                            // subscriber, records are saved on every run but stay in the table.
                            if (!ExportData(e))
                            {
                                return false;
                            }                        

                            // záznam zmazať    
                            Manager.Manager.SqlCe.Delete(rec);
                        }
                    }
                }

                // data pre event exportu dát
                DataTransfer.Classes.Import.ExternDataImportEventArgs e1 = new DataTransfer.Classes.Import.ExternDataImportEventArgs(archivedRecords, typeof(DataTransfer.Classes.Data.RecordCollection), startTime, null);

                // nastane event po exportu dát
                if (EndExport != null)
                {
                    // Reached only when no handler failed, so the batch holds every record read;
                    // an empty table still raises EndExport with an empty collection.
                    if (!EndExport(e1))
                    {
                        return false;
                    }
                }

                // True also when no handler was subscribed; in that case nothing was saved,
                // exported or deleted.
                return true;
            }

            // import osôb
            if (TaskManager.Task.TaskType == TaskType.Person)
            {
                // Person import has no storage step and deletes nothing, so the same cards are
                // exported again on every run.
                DataTransfer.Classes.Data.PersonCardCollection persons = GetPersons();
                DateTime startTime = DateTime.Now;

                // data pre event uloženia do úložiska
                DataTransfer.Classes.Import.ExternDataImportEventArgs e = new DataTransfer.Classes.Import.ExternDataImportEventArgs(persons, typeof(DataTransfer.Classes.Data.PersonCardCollection), startTime, null);

                // Exportovanie dát
                if (ExportData != null)
                {
                    // A false from the export handler returns false before EndExport is raised.
                    if (!ExportData(e))
                    {
                        return false;
                    }
                }

                // data pre event exportu dát
                DataTransfer.Classes.Import.ExternDataImportEventArgs e1 = new DataTransfer.Classes.Import.ExternDataImportEventArgs(persons, typeof(DataTransfer.Classes.Data.PersonCardCollection), startTime, null);

                // nastane event po exportu dát
                if (EndExport != null)
                {
                    // The same persons collection is passed again, wrapped in new event args.
                    if (!EndExport(e1))
                    {
                        return false;
                    }
                }

                return true;
            }

            // Any task type other than Record or Person ends here.
            throw new Exception("Externý importér EPTE nepodaporuje import pre daný typ dát.");
        }

        /// <summary>
        /// Vráti kolekciu vsetkých osob zo systému.
        /// </summary>
        /// <returns></returns>
        private DataTransfer.Classes.Data.PersonCardCollection GetPersons()
        {
            // kolekcia vsetkých kariet
            List<Classes.Data.Card> allCards = Manager.Manager.SqlCe.GetAllCards();

            // kolekcia osob
            DataTransfer.Classes.Data.PersonCardCollection allPersons = new DataTransfer.Classes.Data.PersonCardCollection();

            // transformácia na PersonCard
            foreach (Classes.Data.Card oneCard in allCards)
            {
                // A card with no identifiers gets an empty collection, which changes the card
                // object itself, and yields a person with zero codes.
                if (oneCard.IdentCollection == null)
                {
                    oneCard.IdentCollection = new Classes.Data.IdentCollection();
                }

                // transformácia kódov
                DataTransfer.Classes.Data.PersonCodeCollection codeColl = new DataTransfer.Classes.Data.PersonCodeCollection();
                // Each identifier's Code becomes one PersonCode, in the same order.
                foreach (Classes.Data.Ident oneIdent in oneCard.IdentCollection)
                {
                    // Only the Code value is carried over from each identifier.
                    codeColl.Add(new DataTransfer.Classes.Data.PersonCode() { Code = oneIdent.Code });
                }

                // transformácia karty
                DataTransfer.Classes.Data.PersonCard oneCardPersonEntity = new DataTransfer.Classes.Data.PersonCard(
                    codeColl,
                    oneCard.Name,
                    DataTransfer.Classes.Data.Access.ALLOW,
                    oneCard.Id)
                {
                    Actived = oneCard.Actived,
                    CompanyId = 0, // EPTE zatiaľ nepodporuje organizácie
                    DoorNo = oneCard.DoorNo,
                    Saldo = oneCard.SaldoTime,
                    SaldoType = oneCard.SaldoType,
                    Updated = oneCard.SaldoDate,
                    VirtualRelay = oneCard.AllowedZone
                };

                // Every card becomes a person with Access.ALLOW and CompanyId 0; saldo fields,
                // door number, activity flag and AllowedZone (as VirtualRelay) are copied one to
                // one. No card is skipped, unlike the count check in IsData.
                allPersons.Add(oneCardPersonEntity);//transformovana jedna osoba
            }

            // An empty card list gives an empty collection, not null.
            return allPersons;//vratim plne naplnenu kolekciu s transformovanymi datami
        }

        /// <summary>
        /// Ukončí import dát.
        /// </summary>
        /// <param name="idObj"></param>
        /// <returns></returns>
        public bool EndImport(object idObj)
        {
            // Only record tasks delete anything; for person tasks this method does nothing and
            // still reports success.
            if (TaskManager.Task.TaskType == TaskType.Record)
            {
                // vymazanie jedneho zaznamu z tabulky Zaznamy
                if (idObj != null)
                {
                    // idObj must be a boxed int, such as the Id that ImportData(object) sets from
                    // rec.Id; any other type throws InvalidCastException.
                    int id = (int)idObj;

                    // The Record passed to Delete carries only the Id; every other field is left
                    // at its default.
                    Manager.Manager.SqlCe.Delete(new Classes.Data.Record { Id = id });
                }
            }

            // Returns true in every case that does not throw, including a null id.
            return true;
        }

        /// <summary>
        /// Vráti vstupný bod importu, override metóda pre web resource verziu.
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DataTransfer.Classes.Service.WDataImportEventArgs ImportData(object condition)
        {
            // The web path hands out one record per call and deletes nothing itself; the caller is
            // expected to call EndImport with the returned Id.
            if (TaskManager.Task.TaskType == TaskType.Record)
            {
                // použijem len prvý záznam
                Classes.Data.RecordCollection recs = Manager.Manager.SqlCe.GetRecordCollection("select * from records");

                // pre archiváciu
                DataTransfer.Classes.Data.RecordCollection archivedRecords = new DataTransfer.Classes.Data.RecordCollection();
            
                // The loop returns on its first pass, so only the first row the query yields is
                // sent.
                foreach (Classes.Data.Record rec in recs)
                {
                    DataTransfer.Classes.Data.RecordCollection oneRecordColl = new DataTransfer.Classes.Data.RecordCollection();
                    // Unlike ImportData(), the device name here is always the configured terminal
                    // name, even when the record has its own.
                    DataTransfer.Classes.Data.Record oneRecord = new DataTransfer.Classes.Data.Record(rec.Code,
                                                                                                       rec.Time,
                                                                                                       rec.Direction,
                                                                                                       rec.Reason,
                                                                                                       Manager.Manager.Config.AttendanceConfig.TerminalName,
                                                                                                       DataTransfer.Classes.Global.DeviceType.EPTE_terminal,
                                                                                                       0,
                                                                                                       0);
                    // The one-item collection is what the returned event args carry.
                    oneRecordColl.Add(oneRecord);

                    // pre archiváciu
                    archivedRecords.Add(oneRecord);

                    // event args
                    return new DataTransfer.Classes.Service.WDataImportEventArgs(oneRecordColl, typeof(DataTransfer.Classes.Data.RecordCollection), DateTime.Now) { Id = rec.Id };
                }

                // Null signals that the records table is empty.
                return null;
            }
            
            // import osôb
            if (TaskManager.Task.TaskType == TaskType.Person)
            {
                // All persons are returned in one event args, with the current time as text for
                // its Id.
                DataTransfer.Classes.Data.PersonCardCollection allPersons = GetPersons();
                
                // event args
                return new DataTransfer.Classes.Service.WDataImportEventArgs(allPersons, typeof(DataTransfer.Classes.Data.PersonCardCollection), DateTime.Now) { Id = DateTime.Now.ToString() };
            }

            // Any task type other than Record or Person ends here.
            throw new Exception("Externý importér EPTE nepodaporuje import pre daný typ dát.");
        }

        /// <summary>
        /// Rozhoduje či je externá databáza
        /// </summary>
        /// <returns></returns>
        public bool IsData()
        {
            // Runs the same full-table query that the import uses, just to count the rows.
            if (TaskManager.Task.TaskType == TaskType.Record)
            {
                Classes.Data.RecordCollection recs = Manager.Manager.SqlCe.GetRecordCollection("select * from records");

                // A null or empty result both mean there is nothing to import.
                return (recs != null && recs.Count > 0);
            }
            else if (TaskManager.Task.TaskType == TaskType.Person)
            {
                // Needs at least two cards: 0 or 1 cards returns false, and 2 returns true.
                return (Manager.Manager.SqlCe.GetAllCards().Count > 1);//prvy zaznam je prazdny
            }

            // Any task type other than Record or Person ends here.
            throw new Exception("Externý importér EPTE nepodaporuje import pre daný typ dát.");
        }

        #endregion
    }
}
