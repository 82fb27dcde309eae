/*
 * Takes imported data and writes it into the local SqlCe store through the shared Manager, and
 * returns true once a supported data type has been handled. Person card data is converted and
 * inserted card by card. Record data is handled one record at a time. A record tagged with a
 * source reader guid is handed to the matching active bus reader. Any other record is looked up by
 * code, checked against zone permissions and given result parameters. Outside test mode it is then
 * stored as a local record, and an early export is started. Any other kind of data throws, and
 * EndExport has nothing to finish.
 */
using System;
using System.Linq;
using System.Text;
using System.Data.SqlServerCe;
using DataTransfer.Classes.Data;
using ZENVEREN.Classes.Manager;
using DataTransfer.Classes.Export;
using DataTransfer.Classes.Import;

namespace ZENVEREN.Classes.IO
{
    public class ExternExporter : IExternExporter
    {
        #region IExternExporter Members

        /// <summary>
        /// Exports the data of the specified import.
        /// </summary>
        /// <param name="e">The import, whose data is being exported.</param>
        public bool Export(ExternDataImportEventArgs e)
        {
            // Each PersonCard is converted by Data.Card.Convert and inserted. An empty collection
            // inserts nothing and still returns true.
            if (e.IsPersonCollectionData == true)
            {
                foreach (PersonCard card in (PersonCardCollection)e.Data)
                {
                    Classes.Data.Card currentCard = Data.Card.Convert(card);
                    Manager.Manager.SqlCe.Insert(currentCard);
                }

                return true;
            }

            if (e.IsRecordCollectionData == true)
            {
                // načítanie údajov zo zadaného záznamu
                RecordCollection recordCollection = (RecordCollection)e.Data;

                foreach (Record record in recordCollection)
                {
                    // A reading that names a source bus reader goes to the active reader with that
                    // bus device guid. That reader handles it, and the export moves on to the next record.
                    String sourceDeviceReaderGuid = record.Parameters["SourceDeviceReaderGuid"];
                    if (String.IsNullOrEmpty(sourceDeviceReaderGuid) == false)
                    {
                        // Candidates are the active readers of the selected reader type. Only a
                        // candidate that is a Bus485Reader with an equal BusDeviceGuid receives
                        // the record. If none matches, the record falls through to the normal card
                        // check below.
                        var dev = Manager.Manager.ReaderManager.ReaderCollection.Where(x => (x.ReaderType == ConfigEPTE.ReaderType.Bus385Reader) && x.Active).ToList();
                        bool handledByReader = false;
                        foreach (var item in dev)
                        {
                            if ((item is ZENVEREN.ConfigEPTE.Readers.Bus485Reader) && ((item as ZENVEREN.ConfigEPTE.Readers.Bus485Reader).BusDeviceGuid == sourceDeviceReaderGuid))
                            {
                                (item as ZENVEREN.ConfigEPTE.Readers.Bus485Reader).OnReadCode(e, record);
                                handledByReader = true;
                                break;
                            }
                        }
                        if (handledByReader)
                        {
                            continue;
                        }
                    }

                    // A null result means the record's code belongs to no stored card.
                    Classes.Data.Card card = Manager.Manager.SqlCe.GetCardByCode(record.Code);
                    // Read for each record. In test mode a record is still checked and annotated,
                    // but it is never stored and no early export starts.
                    Boolean testMode = Manager.Manager.Config.AttendanceConfig.TestMode;

                    // An unknown card is rejected when the task does not import unknown cards or
                    // card checking is off. An unknown card reaches storage only when both
                    // settings are true, and it then still gets SCCResult 2 from the else branch
                    // below.
                    if ((card == null) && (e.TaskManager.Task.ImportUnknownCards == false || Manager.Manager.Config.AttendanceConfig.CheckingCard == false))
                    {
                        // message
                        DataTransfer.Classes.Global.GlobalDataTransfer.HandleMessage
                            (String.Format(String.Format("Nebola importovana neznama karta (nastavenie vypnute). Kod: {0}, Cas: {1}, Dovod: {2}, Smer: {3}, Zariadenie: {4}",
                            record.Code, record.Time.ToString("dd.MM.yyyy HH:mm:ss"), record.FunctionNo, record.Direction.ToString(),record.DeviceName)),
                            System.Diagnostics.TraceEventType.Warning, false);

                        // card control result
                        record.Parameters.Add("SCCResult", 2);
                        // Skips storage and early export for this record.
                        continue;
                    }
                    if (card != null)
                    {
                        // Zone permissions are checked only when the record carries a positive
                        // zone number.
                        if (record.ZoneNo > 0)
                        {
                            // The card's AllowedZone is used if positive, else the record's
                            // DefaultZoneNoPermission if positive, else 0. Both act as bit masks.
                            // For example, AllowedZone 5 (binary 101) with ZoneNo 4 gives 5 & 4 =
                            // 4 and passes, while ZoneNo 2 gives 0 and is rejected. With
                            // zoneAccess 0, every positive zone is rejected.
                            int zoneAccess = card.AllowedZone > 0 && card.AllowedZone >0 ? card.AllowedZone : 
                                record.DefaultZoneNoPermission > 0 ? record.DefaultZoneNoPermission : 0;
                            if ((zoneAccess & record.ZoneNo) < 1)
                            {
                                // The card name and zone are joined into the text directly, and
                                // the {0}–{4} placeholders are filled by String.Format below.
                                string message = "Importovaná známa karta '" + card.Name +  "', ktora nemá príslušné povolenia do zóny " + record.ZoneNo + ". Kod: {0}, Cas: {1}, Dovod: {2}, Smer: {3}, Zariadenie: {4}";
                                // message
                                DataTransfer.Classes.Global.GlobalDataTransfer.HandleMessage
                                    (String.Format(String.Format(message,
                                    record.Code, record.Time.ToString("dd.MM.yyyy HH:mm:ss"), record.FunctionNo, record.Direction.ToString(), record.DeviceName)),
                                    System.Diagnostics.TraceEventType.Warning, false);

                                // card control result
                                record.Parameters.Add("SCCResult", 2);
                                continue;
                            }
                        }
                        
                        // Store Card ID in User Param
                        record.Parameters.Add("EmployeeId", card.Id);

                        // Store allowed zone of the card in User Param
                        record.Parameters.Add("EmployeeRelay", card.AllowedZone);

                        // card control result
                        record.Parameters.Add("SCCResult", 1);
                    }
                    else
                    {
                        // card control result
                        record.Parameters.Add("SCCResult", 2);
                    }
                    
                    if (testMode == false)
                    {
                        // Only code, direction, time, reason and device name are copied into the
                        // stored record, not the parameters added above.
                        Classes.Data.Record item = new Classes.Data.Record();
                    
                        item.Code = record.Code;                    
                        item.Direction = record.Direction;
                        item.Time = record.Time;
                        var task =e.TaskManager.Task;
                        var source=task.DeviceSource;
                        var devReaders=source.DeviceReaders;
                        // The reader is looked up by the record's FunctionNo among the task's
                        // device source readers. When no reader matches, the Reason falls back to
                        // DefaultReader.None.
                        var reader=devReaders.GetReader(record.FunctionNo);
                        item.Reason = reader != null ? reader.DefaultReader : DataTransfer.Classes.Global.DefaultReader.None;
                        item.DeviceName = record.DeviceName;
                        Manager.Manager.SqlCe.Insert(item);

                        // An early export is started after each stored record, and only when TMan
                        // exists.
                        if (Manager.GlobalEP.TMan != null)
                        {
                            Manager.GlobalEP.TMan.StartEarlyExport();
                        }
                    }
                }
                // Returns true after every record, including those handed to a bus reader or
                // rejected.
                return true;
            }

            // Reached only when the data is neither person card data nor record data.
            throw new Exception("Externý exportér EPTE nepodaporuje export pre daný typ dát.");
        }

        /// <summary>
        /// Ends the export.
        /// </summary>
        /// <param name="e">The e.</param>
        public bool EndExport(ExternDataImportEventArgs e)
        {
            // Nothing is buffered by Export, so there is nothing to finish here.
            return true;
        }
        #endregion
    }
}
