// Stand-in for the COM server "jedalen.toolsClass" (Visual FoxPro canteen tools driven over ODBC),
// which cannot be had here (no COM on Mono). Only the members GlobalMidelin calls exist. They work
// on the canteen database that the ODBC connection string names with DATABASE=<file>.sdf (the SQL
// CE stand-in, the same database LINQ to SQL reads): orders are queued by addorder, written as
// Jed_jedvyd rows by saveorders and dropped by clearorders; prices come from the diner's groups'
// norms (Jed_stravskup, Jed_normy) with the price expression chosen by Jed_firma.nastav
// (Objed.ZnRezia, Objed.ZnSocPrisp, Objed.ZnZamPrisp, as Jed_normy.GetKindPriceString builds it).
// Each call answers "" when it succeeded, otherwise the text of the error (getnormprice: the price).
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.IO;

namespace jedalen
{
    public class toolsClass
    {
        private class Order { public int KindId; public DateTime Day; public int MenuNo; public int Quantity; }

        private readonly List<Order> orders = new List<Order>();
        private string connectionString;
        private int terminalId;

        private static SqlCeConnection Open(string odbcConnectionString)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder() { ConnectionString = odbcConnectionString };
            object file;
            if (!b.TryGetValue("DATABASE", out file) || !File.Exists(file.ToString()))
                throw new FileNotFoundException("Databáza jedálne sa nenašla (" + file + ").");
            SqlCeConnection con = new SqlCeConnection("Data Source=\"" + file + "\"");
            con.Open();
            return con;
        }

        private static SqlCeCommand Command(SqlCeConnection con, string sql, params object[] values)
        {
            SqlCeCommand cmd = new SqlCeCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>Test spojenia; "" = OK, inak text chyby.</summary>
        public object testconnection(string provider, string connectionString)
        {
            try
            {
                using (SqlCeConnection con = Open(connectionString))
                    Command(con, "SELECT COUNT(*) FROM Jed_jedvyd").ExecuteScalar();
                return "";
            }
            catch (Exception ex) { return ex.Message; }
        }

        /// <summary>Inicializácia pre terminál; "" = OK.</summary>
        public object initialize(string provider, string connectionString, string database, int terminalId)
        {
            string result = testconnection(provider, connectionString).ToString();
            if (result.Length > 0) return result;
            this.connectionString = connectionString;
            this.terminalId = terminalId;
            orders.Clear();
            return "";
        }

        /// <summary>Pridá objednávku do fronty; "" = OK.</summary>
        public object addorder(int kindId, DateTime day, int menuNo, int? quantity)
        {
            if (connectionString == null) return "Nástroj nie je inicializovaný.";
            orders.Add(new Order() { KindId = kindId, Day = day.Date, MenuNo = menuNo, Quantity = quantity ?? 0 });
            return "";
        }

        /// <summary>
        /// Uloží objednávky z fronty stravníkovi; "" = OK. Each queued quantity replaces the diner's
        /// ordered quantity of that menu (0 cancels it; a row already released keeps mn_vyd). All
        /// or nothing.
        /// </summary>
        public object saveorders(int userId)
        {
            if (connectionString == null) return "Nástroj nie je inicializovaný.";
            try
            {
                using (SqlCeConnection con = Open(connectionString))
                using (DbTransaction tr = con.BeginTransaction())
                {
                    foreach (Order o in orders)
                    {
                        object food = Command(con, "SELECT jedlo_id FROM Jed_jedla WHERE druh_id = @p0 AND den = @p1 AND poradie = @p2", o.KindId, o.Day, o.MenuNo).ExecuteScalar();
                        if (food == null)
                            throw new InvalidOperationException("Jedlo " + o.MenuNo + " druhu " + o.KindId + " na deň " + o.Day.ToString("dd.MM.yyyy") + " nie je v jedálnom lístku.");
                        object row = Command(con, "SELECT jedvyd_id FROM Jed_jedvyd WHERE strav_id = @p0 AND jedlo_id = @p1", userId, food).ExecuteScalar();
                        if (row == null && o.Quantity > 0)
                            Command(con, "INSERT INTO Jed_jedvyd (strav_id, druh_id, jedlo_id, den, vydaj, mn_obj, mn_vyd, cas_zn, term_id) VALUES (@p0, @p1, @p2, @p3, 0, @p4, 0, @p5, @p6)",
                                userId, o.KindId, food, o.Day, o.Quantity, DateTime.Now, terminalId).ExecuteNonQuery();
                        else if (row != null)
                            Command(con, o.Quantity == 0 ? "DELETE FROM Jed_jedvyd WHERE jedvyd_id = @p0 AND mn_vyd = 0" : "UPDATE Jed_jedvyd SET mn_obj = @p1, cas_zn = @p2, term_id = @p3 WHERE jedvyd_id = @p0",
                                row, o.Quantity, DateTime.Now, terminalId).ExecuteNonQuery();
                    }
                    tr.Commit();
                }
                return "";
            }
            catch (Exception ex) { return ex.Message; }
        }

        /// <summary>Vyprázdni frontu objednávok; "" = OK.</summary>
        public object clearorders()
        {
            orders.Clear();
            return "";
        }

        /// <summary>
        /// Normovaná cena druhu jedla v deň pre stravníka: the first active norm of the kind valid
        /// on the day for one of the diner's groups; 0 when there is none (the diner may not order
        /// it). Errors come back as their text.
        /// </summary>
        public object getnormprice(int kindId, DateTime day, int userId)
        {
            if (connectionString == null) return "Nástroj nie je inicializovaný.";
            try
            {
                using (SqlCeConnection con = Open(connectionString))
                {
                    int[] signs = { 1, 2, 0 };
                    string[] keys = { "Objed.ZnRezia", "Objed.ZnSocPrisp", "Objed.ZnZamPrisp" };
                    object settings = Command(con, "SELECT nastav FROM Jed_firma ORDER BY firma_id").ExecuteScalar();
                    foreach (string line in (settings as string ?? "").Split('\n'))
                    {
                        string[] kv = line.Trim().Split(new[] { '=' }, 2);
                        int value;
                        int k = Array.IndexOf(keys, kv[0].Trim());
                        if (k >= 0 && kv.Length == 2 && int.TryParse(kv[1].Trim(), out value)) signs[k] = value;
                    }
                    using (DbDataReader r = Command(con, "SELECT n.cena, n.rezia, n.soc_prisp, n.zam_prisp FROM Jed_normy AS n INNER JOIN Jed_stravskup AS s ON s.skup_id = n.skup_id " +
                        "WHERE s.strav_id = @p0 AND n.druh_id = @p1 AND n.akt = 1 AND @p2 BETWEEN n.dat_od AND n.dat_do " +
                        "AND (s.dat_od IS NULL OR s.dat_od <= @p2) AND (s.dat_do IS NULL OR s.dat_do >= @p2) ORDER BY n.norm_id", userId, kindId, day.Date).ExecuteReader())
                    {
                        if (!r.Read()) return 0m;
                        decimal price = r.GetDecimal(0);
                        for (int i = 0; i < 3; i++)
                            price += (signs[i] == 0 ? 0 : signs[i] == 2 ? -1 : 1) * r.GetDecimal(i + 1);
                        return price;
                    }
                }
            }
            catch (Exception ex) { return ex.Message; }
        }

        public void Destroy()
        {
            orders.Clear();
            connectionString = null;
        }
    }
}
