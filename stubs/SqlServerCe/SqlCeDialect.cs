// Stand-in for System.Data.SqlServerCe, written from its callers: the translation between
// SQL Server Compact's forms and SQLite's (connection strings, the few SQL bits SQLite would
// not take, and Int64 values that SQL Server Compact returns as Int32).
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        /// <summary>
        /// The .sdf path named by a SQL Server Compact connection string ("Data Source=x.sdf;
        /// Password=...;Persist Security Info=False;"). Backslashes become the local separator,
        /// because SQLite opens the file natively, out of MONO_IOMAP's reach.
        /// </summary>
        internal static string DataSourceOf(string sqlCeConnectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = sqlCeConnectionString ?? string.Empty;

            object value;
            if (!builder.TryGetValue("Data Source", out value) && !builder.TryGetValue("DataSource", out value))
            {
                return string.Empty;
            }

            string path = Convert.ToString(value).Trim();
            if (Path.DirectorySeparatorChar == '/')
            {
                path = path.Replace('\\', '/');
            }
            return path;
        }

        /// <summary>
        /// The SQLite connection string for a SQL Server Compact one: only the file is kept
        /// (Password, Persist Security Info, Max Database Size... have no SQLite meaning).
        /// As with SQL Server Compact, opening a file that does not exist fails; SqlCeEngine
        /// creates it.
        /// </summary>
        internal static string ToSqliteConnectionString(string sqlCeConnectionString)
        {
            string path = DataSourceOf(sqlCeConnectionString);
            if (path.Length == 0)
            {
                return string.Empty;
            }

            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder["Data Source"] = path;
            builder["FailIfMissing"] = "True";
            return builder.ConnectionString;
        }

        private static readonly Regex CreateTable =
            new Regex(@"^\s*CREATE\s+TABLE\b", RegexOptions.IgnoreCase);

        // "ID int IDENTITY(1,1) NOT NULL PRIMARY KEY": name, type, IDENTITY, then anything.
        private static readonly Regex IdentityColumn =
            new Regex(@"^\s*(?<name>\[[^\]]+\]|""[^""]+""|\w+)\s+\w+(\s*\([^)]*\))?\s+IDENTITY\b(\s*\(\s*-?\d+\s*,\s*-?\d+\s*\))?",
                      RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// SQL Server Compact SQL as SQLite takes it. Only what SQLite would reject or misread is
        /// changed: 'True'/'False' compared with a bit, an IDENTITY column of CREATE TABLE (SQLite would take "int IDENTITY(1,1)" as
        /// a type name and never number the rows) and @@IDENTITY.
        /// </summary>
        internal static string TranslateSql(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }

            sql = Regex.Replace(sql, @"@@IDENTITY\b", "last_insert_rowid()", RegexOptions.IgnoreCase);
            // SQL Server Compact compares a bit column with 'True' / 'False' as with 1 / 0.
            sql = Regex.Replace(sql, @"=\s*'True'", "= 1", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"=\s*'False'", "= 0", RegexOptions.IgnoreCase);

            if (CreateTable.IsMatch(sql))
            {
                sql = TranslateCreateTable(sql);
            }
            return sql;
        }

        private static string TranslateCreateTable(string sql)
        {
            int open = sql.IndexOf('(');
            int close = sql.LastIndexOf(')');
            if (open < 0 || close < open)
            {
                return sql;
            }

            List<string> parts = SplitTopLevel(sql.Substring(open + 1, close - open - 1));
            string identityName = null;
            for (int i = 0; i < parts.Count; i++)
            {
                Match m = IdentityColumn.Match(parts[i]);
                if (m.Success)
                {
                    identityName = m.Groups["name"].Value;
                    parts[i] = " " + identityName + " INTEGER PRIMARY KEY AUTOINCREMENT";
                }
            }
            if (identityName == null)
            {
                return sql;
            }

            // A table constraint naming the identity column as primary key is now said above.
            string bare = identityName.Trim('[', ']', '"');
            Regex pk = new Regex(@"^\s*(CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*(CLUSTERED|NONCLUSTERED)?\s*\(\s*(\[|"")?"
                                 + Regex.Escape(bare) + @"(\]|"")?\s*(ASC|DESC)?\s*\)\s*$", RegexOptions.IgnoreCase);
            parts.RemoveAll(p => pk.IsMatch(p));

            return sql.Substring(0, open + 1) + string.Join(",", parts) + sql.Substring(close);
        }

        private static List<string> SplitTopLevel(string body)
        {
            List<string> parts = new List<string>();
            StringBuilder current = new StringBuilder();
            int depth = 0;
            bool quoted = false;
            foreach (char c in body)
            {
                if (c == '\'')
                {
                    quoted = !quoted;
                }
                else if (!quoted && c == '(')
                {
                    depth++;
                }
                else if (!quoted && c == ')')
                {
                    depth--;
                }
                else if (!quoted && depth == 0 && c == ',')
                {
                    parts.Add(current.ToString());
                    current.Clear();
                    continue;
                }
                current.Append(c);
            }
            parts.Add(current.ToString());
            return parts;
        }

        /// <summary>
        /// SQLite hands back every integer as Int64, where SQL Server Compact gives Int32 for int
        /// columns, COUNT(*) and MAX(int column); the callers cast to int. An Int64 that fits is
        /// given as Int32 unless its column is declared BIGINT.
        /// </summary>
        internal static object Normalize(object value, string declaredType)
        {
            if (value is long && !IsBigInt(declaredType))
            {
                long l = (long)value;
                if (l >= int.MinValue && l <= int.MaxValue)
                {
                    return (int)l;
                }
            }
            return value;
        }

        internal static bool IsBigInt(string declaredType)
        {
            return declaredType != null && declaredType.IndexOf("BIGINT", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
