/*
 * Loads employee cards from an SQL Server attendance database into a person-card collection, with
 * one card per employee holding all of that employee's decrypted identifiers. It then passes the
 * collection through the backup, export and end-of-export events in that order. It raises these
 * events even when no rows were read. Handlers must be attached to all three events before
 * ImportData runs.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataTransfer.Classes.Data;
using DataTransfer.Classes.Global;
using Tools.Security.Cryptography;

namespace DataTransfer.Classes.Import
{
    /// <summary>
    /// Import kariet zamestnancov z databázy dochádzky.
    /// </summary>
    public class CheckPointDB : IImport
    {
        TaskManager taskManager;

        public CheckPointDB(TaskManager taskManager)
        {
            this.taskManager = taskManager;
        }

        public event DataImportEventHandler SaveDataToStorage;
        public event DataImportEventHandler ExportData;
        public event DataImportEventHandler EndExport;

        /// <summary>
        /// Prečíta karty zamestnancov (doch_idents s funkciou 'AAAAAAAAAA', kód je zašifrovaný ako pri
        /// exporte snímaní) spolu s osobným číslom a relé zamestnanca (doch_employees) a exportuje ich.
        /// </summary>
        public bool ImportData()
        {
            Task task = taskManager.Task;
            PersonCardCollection persons = new PersonCardCollection();
            using (SqlConnection con = new SqlConnection(task.DeviceSource.Database.ConnectionString))
            {
                con.Open();
                // Ordering by id_emp keeps each employee's rows next to each other, which the
                // grouping loop below relies on.
                SqlCommand cmd = new SqlCommand("select i.id_emp, i.ident, e.p_num, e.relays from doch_idents i inner join doch_employees e on e.id = i.id_emp " +
                    "where i.func = @func order by i.id_emp", con);
                cmd.Parameters.Add("@func", SqlDbType.NVarChar).Value = "AAAAAAAAAA";
                using (SqlDataReader rd = cmd.ExecuteReader())
                {
                    PersonCard pc = null;
                    string idEmp = null;
                    while (rd.Read())
                    {
                        // A new card starts on the first row and whenever the employee id changes.
                        // For example, rows with ids 7, 7, 9 give two cards, and the first card
                        // holds two codes.
                        if (pc == null || idEmp != rd[0].ToString())
                        {
                            idEmp = rd[0].ToString();
                            int personId, relays;
                            // An id or relays value that cannot be parsed leaves 0 in place
                            // instead of throwing.
                            int.TryParse(idEmp, out personId);
                            int.TryParse(rd[3].ToString(), out relays);
                            pc = new PersonCard(new PersonCodeCollection(), rd[2].ToString(), Access.Manager, personId);
                            pc.Actived = true;
                            pc.CompanyId = task.CompanyId;
                            pc.VirtualRelay = relays;
                            persons.Add(pc);
                        }
                        // Each stored identifier goes through CheckPointSecurity.DecryptCode
                        // before it is added to the current card.
                        pc.PersonCodeCollection.Add(new PersonCode() { Code = CheckPointSecurity.DecryptCode(rd[1].ToString()) });
                    }
                }
            }
            // The connection is already closed at this point, so the export handlers run after the
            // database has been released.
            DataImportEventArgs e = new DataImportEventArgs(persons, typeof(PersonCardCollection), taskManager, DateTime.Now);
            if (!SaveDataToStorage(e))
                throw new Exception("Nepodarilo sa uložiť zálohu (nízkoúrovňovú).");
            if (!ExportData(e))
                return false;
            EndExport(e);
            return true;
        }
    }
}
