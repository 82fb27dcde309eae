// Stand-in for System.Data.SqlServerCe (see SqlCe.cs): the SQL CE / T-SQL forms SQLite lacks,
// rewritten before a command runs, and the SQL CE functions LINQ to SQL's SQL CE mode emits for
// the canteen's queries (DATEPART, DATEADD: DateTime.Date), registered as SQLite functions.
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeRewriter
    {
        private static readonly Regex top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);

        public static string Rewrite(string sql)
        {
            if (sql == null) return null;
            sql = Regex.Replace(sql, @"\bCREATE\s+(UNIQUE\s+)?(NON)?CLUSTERED\s+INDEX\b", "CREATE $1INDEX", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(int|integer)\s+(NOT\s+NULL\s+)?IDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?(\s+NOT\s+NULL)?\s+PRIMARY\s+KEY\b", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"SELECT\s+CONVERT\s*\(\s*Int\s*,\s*@@IDENTITY\s*\)", "SELECT last_insert_rowid()", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            // SQLite has one open transaction at most, kept by the connection, not counted in SQL.
            sql = Regex.Replace(sql, @"@@TRANCOUNT", "0", RegexOptions.IgnoreCase);
            // LINQ to SQL names the mapped tables [dbo].[x]; SQL CE (and SQLite) have no schemas.
            sql = Regex.Replace(sql, @"\[dbo\]\.", "", RegexOptions.IgnoreCase);
            // The date part is a keyword in SQL CE, a string argument of the functions below.
            sql = Regex.Replace(sql, @"\b(DATEPART|DATEADD)\s*\(\s*(\w+)\s*,", "$1('$2',", RegexOptions.IgnoreCase);
            return RewriteTop(sql);
        }

        /// <summary>SELECT TOP (n) ... becomes SELECT ... LIMIT n at the end of the same parenthesis level.</summary>
        private static string RewriteTop(string sql)
        {
            Match m;
            while ((m = top.Match(sql)).Success)
            {
                int depth = 0, end = sql.Length;
                for (int i = m.Index + m.Length; i < sql.Length; i++)
                {
                    if (sql[i] == '(') depth++;
                    else if (sql[i] == ')' && depth-- == 0) { end = i; break; }
                }
                sql = sql.Substring(0, m.Index) + "SELECT " + m.Groups[1].Value + sql.Substring(m.Index + m.Length, end - m.Index - m.Length) + " LIMIT " + m.Groups[2].Value + sql.Substring(end);
            }
            return sql;
        }
    }

    /// <summary>DATEPART(part, date) of SQL CE for the parts LINQ to SQL emits.</summary>
    [SqliteFunction(Name = "DATEPART", Arguments = 2, FuncType = FunctionType.Scalar)]
    internal class SqlCeDatePart : SqliteFunction
    {
        internal static DateTime? Date(object value)
        {
            if (value == null || value is DBNull) return null;
            return value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
        }

        public override object Invoke(object[] args)
        {
            DateTime? d = Date(args[1]);
            if (d == null) return null;
            switch (args[0].ToString().ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return d.Value.Year;
                case "month": case "mm": case "m": return d.Value.Month;
                case "day": case "dd": case "d": return d.Value.Day;
                case "hour": case "hh": return d.Value.Hour;
                case "minute": case "mi": case "n": return d.Value.Minute;
                case "second": case "ss": case "s": return d.Value.Second;
                case "millisecond": case "ms": return d.Value.Millisecond;
                default: throw new NotSupportedException("DATEPART " + args[0]);
            }
        }
    }

    /// <summary>DATEADD(part, number, date) of SQL CE for the parts LINQ to SQL emits.</summary>
    [SqliteFunction(Name = "DATEADD", Arguments = 3, FuncType = FunctionType.Scalar)]
    internal class SqlCeDateAdd : SqliteFunction
    {
        public override object Invoke(object[] args)
        {
            DateTime? d = SqlCeDatePart.Date(args[2]);
            if (d == null || args[1] == null || args[1] is DBNull) return null;
            double n = Convert.ToDouble(args[1], CultureInfo.InvariantCulture);
            switch (args[0].ToString().ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return d.Value.AddYears((int)n);
                case "month": case "mm": case "m": return d.Value.AddMonths((int)n);
                case "day": case "dd": case "d": return d.Value.AddDays((int)n);
                case "hour": case "hh": return d.Value.AddHours((int)n);
                case "minute": case "mi": case "n": return d.Value.AddMinutes((int)n);
                case "second": case "ss": case "s": return d.Value.AddSeconds((int)n);
                case "millisecond": case "ms": return d.Value.AddMilliseconds((int)n);
                default: throw new NotSupportedException("DATEADD " + args[0]);
            }
        }
    }
}
