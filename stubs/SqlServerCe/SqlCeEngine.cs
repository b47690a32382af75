// Stands in for SQL Server Compact 4.0's SqlCeEngine: verify, repair, shrink and compact done by
// SQLite on the same file (integrity_check and VACUUM).
using System.IO;

namespace System.Data.SqlServerCe
{
    public enum VerifyOption
    {
        Enhanced
    }

    public enum RepairOption
    {
        RecoverCorruptedRows
    }

    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// True when SQLite's full integrity check of every page, row and index finds nothing.
        /// </summary>
        public bool Verify(VerifyOption option)
        {
            return Convert.ToString(Execute("PRAGMA integrity_check", null)) == "ok";
        }

        /// <summary>
        /// Rebuilds the database, every table and index written anew, into the file of the given
        /// connection string. A page SQLite cannot read makes the repair fail.
        /// </summary>
        public void Repair(string connectionString, RepairOption option)
        {
            Compact(connectionString);
        }

        /// <summary>
        /// Gives the file's free pages back to the file system.
        /// </summary>
        public void Shrink()
        {
            Execute("VACUUM", null);
        }

        /// <summary>
        /// Writes a new, compacted copy of the database to the destination's file (the source's
        /// own file when it names the same one) and puts it in place.
        /// </summary>
        public void Compact(string destConnectionString)
        {
            string target = SqlCeDialect.DataSource(string.IsNullOrEmpty(destConnectionString) ? connectionString : destConnectionString);
            string temp = target + ".tmp";
            File.Delete(temp);
            Execute("VACUUM INTO @file", temp);
            File.Copy(temp, target, true);
            File.Delete(temp);
        }

        private object Execute(string sql, string file)
        {
            using (SqlCeConnection conn = new SqlCeConnection(connectionString))
            {
                conn.Open();
                SqlCeCommand cmd = new SqlCeCommand(sql, conn);
                if (file != null)
                {
                    cmd.Parameters.AddWithValue("@file", file);
                }
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
        }
    }
}
