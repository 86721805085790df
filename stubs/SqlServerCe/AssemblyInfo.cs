// Stand-in for System.Data.SqlServerCe, written from its callers: assembly attributes.
// GenericSql's provider table (032 DataAccessConfig) loads "System.Data.SqlServerCe, Version=3.5.1.0".
using System.Reflection;

[assembly: AssemblyTitle("System.Data.SqlServerCe (stand-in over SQLite)")]
[assembly: AssemblyVersion("3.5.1.0")]
[assembly: AssemblyFileVersion("3.5.1.0")]
