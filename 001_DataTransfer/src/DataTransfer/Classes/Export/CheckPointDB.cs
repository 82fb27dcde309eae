/*
 * Writes card-reader records into the CheckPoint attendance database over SQL Server and gathers,
 * per employee, the time span of stored records. Export handles one batch on one connection. It
 * looks each record's crypted card code up in doch_idents and, for Bus485 sources, checks the
 * employee's relay bits against the record's zone. It then inserts into doch_records, inserts into
 * doch_raw_records for unknown cards, or only logs. Spans gathered in egData across Export calls
 * are merged by EndExport into SolveAtt.DataForSolve when the task names an AppSolveAtt. Both
 * insert helpers first look for an equal row and treat a hit as success, so re-exporting the same
 * records adds nothing.
 */
using System;
using System.Collections.Generic;

using DataTransfer.Classes.Data;
using DataTransfer.Classes.Import;
using System.Data.SqlClient;
using Tools.Security.Cryptography;
using System.Diagnostics;
using DataTransfer.Classes.Global;
using Tools.Xml.Serialization;
using System.Xml.Serialization;
using System.Data;
using System.IO.Ports;
using DataTransfer.Classes.Service;


namespace DataTransfer.Classes.Export
{
    public class CheckPointDB : IExport
    {
        /// <summary>
        /// Second-precision text form used for every time written to or compared in the database,
        /// so duplicate checks match only when the stored text is identical.
        /// </summary>
        private const string TimeFormat = "yyyy-MM-ddTHH:mm:ss";
        public const string EmployeeRelayParameterName = "EmployeeRelay"; //parameter pre prenos povoleni na rele zo systemu CheckPoint cez access control
        public const string EmployeeIdParameterName = "EmployeeId"; //parameter pre prenos povoleni na rele zo systemu CheckPoint cez access control
        /// <summary>
        /// Fixed codes used below as lookup function, record type, sub-reason and direction values.
        /// GetDirectionString picks between the A and B forms, and InsertRawReason picks between
        /// the A and C forms.
        /// </summary>
        private const string DefautlA = "AAAAAAAAAA";
        private const string DefautlB = "AAAAAAAAAB";
        private const string DefautlC = "AAAAAAAAAC";

        /// <summary>
        /// Spans (employee id, from, to) of records stored by Export. The list lives as long as
        /// this instance and is read by EndExport.
        /// </summary>
        private List<Service.Data> egData = new List<Service.Data>();

        #region Constructors

        public CheckPointDB()
        {
        }

        #endregion

        #region IExport Members
        /// <summary>
        /// Metoda vola sa na konci exportu uloh
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool EndExport(DataImportEventArgs e)
        {
            // Export stored nothing, so there is nothing to hand over.
            if (egData.Count == 0)
            {
                return true;
            }

            // Without an AppSolveAtt name the gathered spans are not passed on, yet the method
            // still reports success.
            if (e.TaskManager.Task.AppSolveAtt != null &&
                e.TaskManager.Task.AppSolveAtt.Trim() != "")
            {
                if (SolveAtt.DataForSolve == null)
                {
                    SolveAtt.DataForSolve = new DataForSolve();
                }

                // The collection returned by Add for this destination device and name is the one
                // merged into.
                DataCollection dc = SolveAtt.DataForSolve.Add(new DataCollection(e.TaskManager.Task.DeviceDestination, e.TaskManager.Task.AppSolveAtt));
                foreach (Service.Data d in egData)
                {
                    bool contain = false;
                    // Every entry for the same employee is widened to cover both spans instead of
                    // being duplicated. Example: egData holds spans for employee 5 at 08:00 and at
                    // 16:00. The first is added, and the second then matches it and widens it to
                    // 08:00–16:00.
                    foreach (Service.Data dTmp in dc)
                    {
                        if (dTmp.IdEmployeer == d.IdEmployeer)
                        {
                            contain = true;
                            if (dTmp.From > d.From)
                                dTmp.From = d.From;

                            if (dTmp.To < d.To)
                                dTmp.To = d.To;
                        }
                    }
                    // An employee not yet present gets the egData object itself added, so later
                    // widening changes that same object.
                    if (!contain)
                        dc.Add(d);

                }
            }       

            return true;
        }

        /// <summary>
        /// Metoda vola sa pri exporte zaznamov uloh
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool Export(DataImportEventArgs e)
        {
            // The connection is closed on both the normal path and when an exception is thrown
            // below.
            string conString = e.TaskManager.Task.DeviceDestination.Database.ConnectionString;
            SqlConnection con = new SqlConnection(conString);
            con.Open();
            try
            {


            // e.Data must be a RecordCollection, or the cast throws.
            RecordCollection records = (RecordCollection)e.Data;
            GlobalDataTransfer.HandleMessage("Uloženie záznamov do databázy CheckPoint. Počet: " + records.Count, TraceEventType.Information);
            foreach (Record rec in records)
            {
                // Null entries are skipped and do not count as failures.
                if (rec != null)
                {            

                    // Maps the card to an employee. ExecuteScalar yields null when no identity row
                    // matches, which sends the record to the unknown-card branches below.
                    SqlCommand sqlCom = new SqlCommand("select id_emp, type from doch_idents where (ident = @ident) and (func = @func)", con);
                    AddParameter(sqlCom, "@ident", rec.CryptedCode);
                    AddParameter(sqlCom, "@func", DefautlA);
                    object idEmp = sqlCom.ExecuteScalar();      




                    // Resolved before the reader check, so an unsupported direction throws here
                    // first.
                    string direction = GetDirectionString(e, rec);
                    string sName = "";
                    string reason = "";

                    // The reader joined to the record's function number must convert to a name.
                    // Otherwise the exception stops the batch and the remaining records are not
                    // processed.
                    object o = e.TaskManager.Task.ReaderJoinCollection.ConvertReader(e.TaskManager.Task.DeviceSource.DeviceReaders.GetReader(rec.FunctionNo));
                    if (o != null)
                    {
                        sName = (string)o;
                        reason = e.TaskManager.Task.DeviceSource.DeviceReaders.GetReader(rec.FunctionNo).Text;
                        // reason appears only in the log messages below, so a fallback text is
                        // enough.
                        if (string.IsNullOrEmpty(reason))
                            reason = "reason";
                    }
                    else
                    {
                        throw new Exception("Pri vyčítaní sa našiel záznam, ktorý nemá pridelenú funkciu tlačidla (snímača), vyčítavanie záznamov bolo prerušené.");
                    }

                    // identifikacia zariadenia z ktoreho prisiel status
                    string sourceDeviceName = rec.DeviceName;
                    // Records that carry their own device name keep it, and the others are
                    // attributed to the task's source device.
                    if (string.IsNullOrEmpty(sourceDeviceName))
                        sourceDeviceName = e.TaskManager.Task.DeviceSource.Name;



                    // Vyber relay pre daneho zamestnanca z doch_employees               
                    // povolenie prechodu. Zamerany len pre RFID_485 bus




                    bool relayHasPermission = true;
                    // Relay permission is only evaluated for Bus485 sources with a matched
                    // employee. In every other case relayHasPermission stays true.
                    if (e.TaskManager.Task.DeviceSource.DeviceType == Global.DeviceType.Bus485 && idEmp != null)
                    {
                        SqlCommand sqlEmpRel = new SqlCommand("select relays from doch_employees where id = @id", con);
                        AddParameter(sqlEmpRel, "@id", idEmp.ToString());
                        object empRel = sqlEmpRel.ExecuteScalar();
                        if (empRel != null && empRel != DBNull.Value)
                        {
                            int iRel = 0;
                            // A null, DBNull or non-integer relays value leaves the record without
                            // the relay parameter and with permission granted.
                            if (int.TryParse(empRel.ToString(), out iRel))
                            {
                                rec.Parameters.Add(EmployeeRelayParameterName, iRel, true);




                                // vlastna kontrola ci nema zakazane relatko
                                if (rec.ZoneNo > 0)
                                {
                                    // Reached only for a positive ZoneNo. The employee's mask is
                                    // used when positive, otherwise the record's default mask,
                                    // otherwise 0, which denies every zone. Example: mask 5
                                    // (binary 101) with ZoneNo 4 gives 5 & 4 = 4, so entry is
                                    // allowed. With ZoneNo 2 it gives 0, so entry is denied.
                                    int relayNo = iRel > 0 ? iRel : rec.DefaultZoneNoPermission > 0 ? rec.DefaultZoneNoPermission : 0;
                                    relayHasPermission = (relayNo & rec.ZoneNo) > 0;
                                }
                            }
                        }
                    }  




                    // vysl records whether the record counts as handled. Every branch below sets
                    // it, and false aborts the batch.
                    bool vysl = false;



                    if (idEmp != null && idEmp != DBNull.Value)
                    {
                        // A known card without permission for the zone gets result 1 and is
                        // logged, but it is not inserted and not added to egData.
                        if(!relayHasPermission)
                        {
                            rec.Parameters.Add("SCCResult", 1, true);
                            vysl = true;
                            GlobalDataTransfer.HandleMessage(string.Format("Importovaná známa karta, ktora nemá príslušné povolenia do zóny " + rec.ZoneNo + ". Kod: {0}, Cas: {1}, Dovod: {2}, Smer: {3}, Zariadenie: {4}", rec.Code, rec.Time.ToString(TimeFormat), reason, rec.Direction.ToString(), sourceDeviceName), TraceEventType.Information);
                        }
                        else
                        {
                            rec.Parameters.Add(EmployeeIdParameterName, idEmp.ToString(), true);
                            rec.Parameters.Add("SCCResult", 1, true);
                            // The source device name is passed as InsertReason's sName and the
                            // converted reader name as its reason, so those are the values stored
                            // in the sname and reason columns.
                            vysl = InsertReason(idEmp.ToString(), sourceDeviceName, sName, direction, rec.Time, e.TimeOfImport, con);
                            if (vysl)
                            {
                                // Only a true result, which includes an equal row already present,
                                // contributes a single-instant span for EndExport.
                                egData.Add(new Service.Data(idEmp.ToString(), rec.Time, rec.Time));
                            }
                        }
                    }
                    // Mapovanie kódu RAW kariet.
                    
                    // povleenie identifikacie nepregistrovanych kariet
                    else if (e.TaskManager.Task.ImportUnknownCards)
                    {
                        rec.Parameters.Add("SCCResult", 1, true);
                        // Cards with an empty code or a code shorter than 16 characters are stored
                        // with stype DefautlA, and longer codes with DefautlC. The crypted code is
                        // the stored ident.
                        vysl = InsertRawReason(rec.CryptedCode, sourceDeviceName, sName, direction, rec.Time, e.TimeOfImport, con, string.IsNullOrEmpty(rec.Code) || rec.Code.Length < 16 ? DefautlA : DefautlC);
                    }
                    // NEpovleenie identifikacie nepregistrovanych kariet
                    else
                    {
                        // When the task does not import unknown cards, they get result 2 and are
                        // only logged, and the record still counts as handled.
                        rec.Parameters.Add("SCCResult", 2, true);
                        vysl = true;
                        GlobalDataTransfer.HandleMessage(string.Format("Nebola importovana neznama karta (nastavenie vypnute). Kod: {0}, Cas: {1}, Dovod: {2}, Smer: {3}, Zariadenie: {4}", rec.Code, rec.Time.ToString(TimeFormat), reason, rec.Direction.ToString(), sourceDeviceName), TraceEventType.Warning);
                    }



                    if (!vysl)
                    {
                        // Thrown only when an insert reported no affected rows, and it ends the
                        // whole batch.
                        throw new Exception("Nepodarilo sa ulozit záznam do databázy dochádzkového systému");
                    }
                }
            }

            GlobalDataTransfer.HandleMessage(string.Format("Ukončené uloženie záznamov do databázy CheckPoint."), TraceEventType.Information);


           

            return true;
            }
            finally
            {
                con.Close();
            }

        }

        #endregion

        #region Private functions

        /// <summary>
        /// Into gives DefautlA and OutOf gives DefautlB. Undefined takes the direction configured
        /// on the record's reader, where anything but Into gives DefautlB. Any other direction
        /// throws.
        /// </summary>
        private string GetDirectionString(DataImportEventArgs e, Record rec)
        {
            string DefaultStype = DefautlA;
            string DefaulOutReason = DefautlB;

            if (rec.Direction == Direction.Into)
            {
                return DefaultStype;
            }
            if (rec.Direction == Direction.OutOf)
            {
                return DefaulOutReason;
            }
            if (rec.Direction == Direction.Undefined)
            {
                Reader reader = e.TaskManager.Task.DeviceSource.DeviceReaders.GetReader(rec.FunctionNo);
                // Casting to object forces a reference comparison, so any equality operator on
                // Reader plays no part in this null check.
                if ((object)reader == null)
                {
                    throw new Exception("Pri vyčítaní sa našiel záznam, ktorý nemá pridelenú funkciu tlačidla (snímača), vyčítavanie záznamov bolo prerušené.");
                }
                if (reader.Direction == Direction.Into)
                {
                    return DefaultStype;
                }
                return DefaulOutReason;
            }

            throw new Exception("Použitý smer snímania nie je podporovaný.");
        }

        /// <summary>
        /// Builds a ten-character code from a nine-character prefix plus one letter chosen by
        /// function number. The numbers 0 and everything outside 1 to 7 yield the same letter, as
        /// do 1 and 2.
        /// </summary>
        private string GetReasonString(int functionNo)
        {
            string DefaultA = "AAAAAAAAA";
            switch (functionNo)
            {
                case 0: //    A - nezname
                    {
                        return DefaultA + "F"; //F - nezname     
                    }
                case 1: //    B
                    {
                        return DefaultA + "A"; //A - prichod    
                    }
                case 2: //    C
                    {
                        return DefaultA + "A"; //A - prichod
                    }
                case 3: //    D
                    {
                        return DefaultA + "B"; //B - odchod
                    }
                case 4: //    E
                    {
                        return DefaultA + "C"; //C - sluzobna cesta
                    }
                case 5: //    F
                    {
                        return DefaultA + "D"; //D - sluzobny pochod
                    }
                case 6: //    G
                    {
                        return DefaultA + "K"; //K - odchod - skoncil
                    }
                case 7: //    H
                    {
                        return DefaultA + "E"; //E - desiata hodina
                    }
                default:
                    {
                        return DefaultA + "F"; //F - nezname
                    }
            }
        }

        /// <summary>
        /// Returns true when an equal row exists or a row was inserted, and false when the insert
        /// touched no rows. stype and sub_reason are fixed, ivalid is 1 and attached is 0.
        /// </summary>
        private bool InsertReason(string idEmp, string sName, string reason, string direction, DateTime time, DateTime timeOfImport, SqlConnection con)
        {
            string stype = DefautlA;
            string subreason = DefautlA;
            int Ivalid = 1;
            int attached = 0;

            string crc = GenerateCrc(idEmp, stype, sName, reason, subreason, direction, time, Ivalid, attached, timeOfImport);

            //kontrola ci uz nebol pridany zaznam
            string sel = "select sName from doch_records where (id_emp = @idEmp) AND (reason = @reason)  AND (sub_reason = @subReason) AND (direct = @direct) AND (itime = @itime)";
            // The duplicate check compares employee, reason, sub-reason, direction and time text
            // but not sname.
            SqlCommand sn = new SqlCommand(sel, con);
            AddParameter(sn, "@idEmp", idEmp);
            AddParameter(sn, "@reason", reason);
            AddParameter(sn, "@subReason", subreason);
            AddParameter(sn, "@direct", direction);
            AddParameter(sn, "@itime", time.ToString(TimeFormat));
            object seln = sn.ExecuteScalar();
            // Any row found makes the call succeed without inserting, whatever its sname value, so
            // repeated exports do not double rows.
            if (seln != null)
            {
                return true;
            }

            // itime_rounded is written as an empty string, and attach holds the import time in
            // TimeFormat.
            string ins = "insert into doch_records (id_emp,stype,sname,reason,sub_reason,direct,itime, crc, ivalid, attached, attach,itime_rounded) values "
                + "(@idEmp,@stype,@sname,@reason,@subReason,@direct,@itime,@crc,@ivalid,@attached,@attach,'')";
            SqlCommand sc = new SqlCommand(ins, con);
            AddParameter(sc, "@idEmp", idEmp);
            AddParameter(sc, "@stype", stype);
            AddParameter(sc, "@sname", sName);
            AddParameter(sc, "@reason", reason);
            AddParameter(sc, "@subReason", subreason);
            AddParameter(sc, "@direct", direction);
            AddParameter(sc, "@itime", time.ToString(TimeFormat));
            AddParameter(sc, "@crc", crc);
            sc.Parameters.Add("@ivalid", SqlDbType.Int).Value = Ivalid;
            sc.Parameters.Add("@attached", SqlDbType.Int).Value = attached;
            AddParameter(sc, "@attach", timeOfImport.ToString(TimeFormat));
            int rowsAffected = sc.ExecuteNonQuery();
            if (rowsAffected > 0)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// Concatenates the values in a fixed order and encrypts the result with
        /// CheckPointSecurity.CryptCode. time becomes 12 digits (yyMMddHHmmss) and attach becomes 6
        /// digits (yyMMdd), so only the import day affects the crc. sName is trimmed, and ivalid
        /// and attached become "1" only when equal to 1, else "0".
        /// </summary>
        private string GenerateCrc(string idEmp, string sType, string sName, string reason, string subReason, string direction, DateTime time, int ivalid, int attached, DateTime attach)
        {
            string code = idEmp + sType + sName.Trim() + reason + subReason + direction + time.ToString("yyMMddHHmmss") + (ivalid == 1 ? "1" : "0") + ((attached == 1) ? "1" : "0") + attach.ToString("yyMMdd");
            return CheckPointSecurity.CryptCode(code);
        }

        /// <summary>
        /// Stores a card with no employee using ident_type DefautlA, sub_reason DefautlA, ivalid 1,
        /// an empty crc and the import time in imported. It follows the same return rules as
        /// InsertReason.
        /// </summary>
        private bool InsertRawReason(string ident, string sName, string reason, string direction, DateTime time, DateTime timeOfImport, SqlConnection con, string stype)
        {
            string subreason = DefautlA;

            int Ivalid = 1;

            //kontrola ci uz nebol pridany zaznam
            string sel = "select ident_type from doch_raw_records where ident_type = @identType AND ident = @ident AND stype = @stype AND sname = @sname AND  reason = @reason" +
                                        " AND sub_reason = @subReason AND direct = @direct AND itime = @itime";
            // Unlike InsertReason, every stored column except crc, ivalid and imported takes part
            // in the duplicate check.
            SqlCommand sn = new SqlCommand(sel, con);
            AddParameter(sn, "@identType", DefautlA);
            AddParameter(sn, "@ident", ident);
            AddParameter(sn, "@stype", stype);
            AddParameter(sn, "@sname", sName);
            AddParameter(sn, "@reason", reason);
            AddParameter(sn, "@subReason", subreason);
            AddParameter(sn, "@direct", direction);
            AddParameter(sn, "@itime", time.ToString(TimeFormat));
            object seln = sn.ExecuteScalar();
            if (seln != null)
            {
                return true;
            }

            string ins = "insert into doch_raw_records (ident_type, ident,stype, sname, reason, sub_reason, direct, itime, crc, ivalid, imported) values "
                + "(@identType,@ident,@stype,@sname,@reason,@subReason,@direct,@itime,'',"
                + "@ivalid,@imported)";
            SqlCommand sc = new SqlCommand(ins, con);
            AddParameter(sc, "@identType", DefautlA);
            AddParameter(sc, "@ident", ident);
            AddParameter(sc, "@stype", stype);
            AddParameter(sc, "@sname", sName);
            AddParameter(sc, "@reason", reason);
            AddParameter(sc, "@subReason", subreason);
            AddParameter(sc, "@direct", direction);
            AddParameter(sc, "@itime", time.ToString(TimeFormat));
            sc.Parameters.Add("@ivalid", SqlDbType.Int).Value = Ivalid;
            AddParameter(sc, "@imported", timeOfImport.ToString(TimeFormat));
            int rowsAffected = sc.ExecuteNonQuery();
            if (rowsAffected > 0)
            {
                return true;
            }

            return false;

        }

        /// <summary>
        /// Every string parameter is sent as NVarChar, and null becomes an empty string, so this
        /// helper never writes DBNull.
        /// </summary>
        private static void AddParameter(SqlCommand cmd, string name, string value)
        {
            cmd.Parameters.Add(name, SqlDbType.NVarChar).Value = value ?? string.Empty;
        }
        #endregion
    }
}
