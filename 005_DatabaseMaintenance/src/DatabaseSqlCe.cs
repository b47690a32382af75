/*
 * Maintains a SQL Server Compact database file. The constructor rewrites the connection string and
 * extracts the file path, and the other methods use one or the other. Engine operations each open
 * their own short-lived SqlCeEngine, while backup and size reporting work on the file directly.
 * Log truncation clears two tables on one connection and drops a foreign key between them while
 * doing so.
 */
namespace DatabaseMaintenance
{
    using System;
    using System.Data.Common;
    using System.Data.SqlServerCe;
    using System.IO;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Handles maintenance of SQL Server Compact Edition databases
    /// </summary>
    internal class DatabaseSqlCe : Database
    {
        private readonly string connString;
        private readonly string datasource;

        public DatabaseSqlCe(string connString)
        {
            // The placeholder becomes a relative path, so the file is located relative to the
            // process's current directory.
            connString = connString.Replace("|DataDirectory|", "..\\SQLDATA");

            // Only an existing setting followed by a semicolon is rewritten, for example "Max
            // Database Size = 256;" becomes "Max Database Size=4091;". If the setting is absent,
            // nothing is added.
            connString = Regex.Replace(connString, @"Max Database Size\s*=\s*\d*\s*;", "Max Database Size=4091;", RegexOptions.IgnoreCase);
            connString = Regex.Replace(connString, @"temp file max size\s*=\s*\d*\s*;", "temp file max size=4091;", RegexOptions.IgnoreCase);

            this.connString = connString;
              
            // Takes the text from the first "data source" onward. This throws if the key is
            // missing.
            this.datasource = connString.Substring(connString.IndexOf("data source", StringComparison.OrdinalIgnoreCase));
            // Everything after the first "=" is kept, including any spaces around it.
            this.datasource = this.datasource.Substring(this.datasource.IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
            // Cuts at the next semicolon. For "Data Source=..\SQLDATA\a.sdf;Password=x" the result
            // is "..\SQLDATA\a.sdf". A data source without a trailing semicolon makes this throw.
            this.datasource = this.datasource.Remove(this.datasource.IndexOf(";", StringComparison.Ordinal));
        }

        public void repair()
        {
            using (SqlCeEngine engine = new SqlCeEngine(this.connString))
            {
                // Rebuilds the database in place, keeping rows that can be recovered from
                // corrupted pages.
                engine.Repair(this.connString, RepairOption.RecoverCorruptedRows);
            }
        }

        public void shrink()
        {
            using (SqlCeEngine engine = new SqlCeEngine(this.connString))
            {
                engine.Shrink();
            }
        }

        public void compact()
        {
            using (SqlCeEngine engine = new SqlCeEngine(this.connString))
            {
                engine.Compact(this.connString);
            }
        }

        public bool canCompact()
        {
            return true;
        }

        public void backup(string pathName)
        {
            // Backs up by copying the file directly and overwriting any existing file at the
            // target path.
            File.Copy(this.datasource, pathName, true);
        }

        public DatabaseInfo getInfo()
        {
            FileInfo info = new FileInfo(this.datasource);

            string size;
            // Picks the largest unit the length exceeds. For example, 3,145,728 bytes is above 1
            // MB but not 1 GB, so it is reported as "3 MB".
            if (info.Length > (1024 * 1024 * 1024))
            {
                size = Math.Round(((((info.Length / 1024d) / 1024d) / 1024d)), 2) + " GB";
            }
            else if (info.Length > (1024 * 1024))
            {
                size = Math.Round((info.Length / 1024d) / 1024d, 2) + " MB";
            }
            else if (info.Length > 1024)
            {
                size = Math.Round(info.Length / 1024d, 2) + " KB";
            }
            else
            {
                size = info.Length + " KB";
            }

            return new DatabaseInfo { connection = this.datasource, size = size };
        }

        public bool canVerifyAndRepair()
        {
            return true;
        }

        public bool verify()
        {
            using (SqlCeEngine engine = new SqlCeEngine(this.connString))
            {
                // Enhanced verification checks more thoroughly than the basic option. The result
                // says whether the file is consistent.
                return engine.Verify(VerifyOption.Enhanced);
            }
        }

        public void truncateLogs()
        {
            using (DbConnection conn = new SqlCeConnection(this.connString))
            {
                conn.Open();
                // Log rows are deleted first because they are the ones that reference the message
                // rows.
                executeNonQuery("DELETE FROM [tblNtlog]", conn);
                try
                {
                    // The foreign key is dropped so the message table can be emptied.
                    executeNonQuery("ALTER TABLE [tblNtlog] DROP CONSTRAINT [FK_tblntlog_tblntlogmessage]", conn);
                    executeNonQuery("DELETE FROM tblntlogmessage", conn);
                }
                finally
                {
                    // The finally block re-adds the constraint even when the delete fails, so the
                    // schema keeps the key.
                    executeNonQuery("ALTER TABLE [tblNtlog] ADD CONSTRAINT [FK_tblntlog_tblntlogmessage] FOREIGN KEY([MessageID]) REFERENCES [tblNtlogMessage] ([MessageID])", conn);
                }
            }
        }

        private static void executeNonQuery(string sql, DbConnection conn)
        {
            using (DbCommand cmd = new SqlCeCommand(sql, (SqlCeConnection)conn))
            {
                // A timeout of zero means a statement may run without time limit.
                cmd.CommandTimeout = 0;
                cmd.ExecuteNonQuery();
            }
        }

        public string getBackupFileExtension()
        {
            return "sdf";
        }
    }
}
