// Stand-in for System.Data.SqlServerCe (see SqlCe.cs): the SQL CE / T-SQL forms SQLite lacks,
// rewritten before a command runs.
using System.Text.RegularExpressions;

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
}
