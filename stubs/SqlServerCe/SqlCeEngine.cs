// Stand-in for System.Data.SqlServerCe, written from its callers: SqlCeEngine, which creates
// the database file (here an empty SQLite database) named by a SQL Server Compact connection
// string.
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine()
        {
            LocalConnectionString = string.Empty;
        }

        public SqlCeEngine(string connectionString)
        {
            LocalConnectionString = connectionString ?? string.Empty;
        }

        public string LocalConnectionString { get; set; }

        /// <summary>Creates the file; like SQL Server Compact, refuses one that already exists.</summary>
        public void CreateDatabase()
        {
            string path = SqlCeDialect.DataSourceOf(LocalConnectionString);
            if (path.Length == 0)
            {
                throw new ArgumentException("The connection string names no Data Source.");
            }
            if (File.Exists(path))
            {
                throw new IOException("The database file already exists: " + path);
            }

            string folder = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            SqliteConnection.CreateFile(path);
        }

        public void Dispose()
        {
        }
    }
}
