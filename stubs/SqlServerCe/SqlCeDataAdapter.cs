// Stand-in for System.Data.SqlServerCe, written from its callers: SqlCeDataAdapter, created by
// GenericSql's DataAdapterFactory (parameterless, SelectCommand set through IDbDataAdapter).
// DbDataAdapter does the filling through SqlCeCommand.ExecuteReader.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter()
        {
        }
    }
}
