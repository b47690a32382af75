// Stands in for SQL Server Compact 4.0's SqlCeDataAdapter: DbDataAdapter's own Fill runs the
// SqlCeCommand set as SelectCommand.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
    }
}
