/*
 * Maintains a SQL Server database reached through a connection string. The constructor extracts
 * the catalog name and the server, which are used to build T-SQL statements, the SMO backup and
 * the reported location. Repair and compaction are not provided, so canCompact and
 * canVerifyAndRepair report false and compact does nothing. Log truncation empties two tables,
 * temporarily dropping the foreign key between them. Helper statements run on a single open
 * connection.
 */
namespace DatabaseMaintenance
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.IO;
    using Microsoft.SqlServer.Management.Common;
    using Microsoft.SqlServer.Management.Smo;

    /// <summary>
    /// Handles maintenance of SQL Server databases
    /// </summary>
    internal class DatabaseSqlServer : Database
    {
        private readonly string connString;
        private readonly string server;
        private readonly string dbName;

        public DatabaseSqlServer(string connString)
        {
            this.connString = connString;

            // The catalog name comes from the text between the "=" after "initial catalog" and the
            // next semicolon. For example, "Initial Catalog=Logs;" yields "Logs". A missing key or
            // a missing semicolon makes this throw.
            this.dbName = connString.Substring(connString.IndexOf("initial catalog", StringComparison.OrdinalIgnoreCase));
            this.dbName = this.dbName.Substring(this.dbName.IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
            this.dbName = this.dbName.Remove(this.dbName.IndexOf(";", StringComparison.Ordinal));

            // The server is extracted the same way from "data source". It is used only in the
            // location that getInfo reports.
            this.server = connString.Substring(connString.IndexOf("data source", StringComparison.OrdinalIgnoreCase));
            this.server = this.server.Substring(this.server.IndexOf("=", StringComparison.OrdinalIgnoreCase) + 1);
            this.server = this.server.Remove(this.server.IndexOf(";", StringComparison.Ordinal));
        }

        public void repair()
        {
            // Callers are expected to check canVerifyAndRepair, which returns false, before
            // calling this.
            throw new NotSupportedException();
        }

        public void shrink()
        {
            using (SqlConnection conn = new SqlConnection(this.connString))
            {
                conn.Open();
                // Closing brackets are doubled so the name stays inside its bracketed identifier.
                // The 10 asks SQL Server to leave 10 percent free space after shrinking.
                executeNonQuery("DBCC SHRINKDATABASE ([" + this.dbName.Replace("]", "]]") + "], 10);", conn);
            }
        }

        /// <summary>
        /// Intentionally empty, because canCompact reports false.
        /// </summary>
        public void compact()
        {
        }

        public bool canCompact()
        {
            return false;
        }

        public void backup(string pathName)
        {
            Backup bkp = new Backup();
            bkp.Action = BackupActionType.Database;
            bkp.Database = this.dbName;
            bkp.BackupSetName = "Ralvorix backup";
            bkp.BackupSetDescription = "Ralvorix backup";
            bkp.ExpirationDate = DateTime.Now;
            // Initialize overwrites existing backup sets in the target file instead of appending a
            // new one.
            bkp.Initialize = true;

            // Specify the type of device you wish to use for the database backup.
            bkp.Devices.AddDevice(pathName, DeviceType.File);

            // The SMO connection is built on Microsoft.Data.SqlClient, unlike the
            // System.Data.SqlClient connections used by the rest of this class.
            ServerConnection sc = new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(this.connString));
            Server serv = new Server(sc);

            bkp.SqlBackup(serv);
        }

        public void truncateLogs()
        {
            using (DbConnection conn = new SqlConnection(this.connString))
            {
                conn.Open();
                // The log table can be truncated directly because it is the table holding the
                // foreign key, not the one it references.
                executeNonQuery("TRUNCATE TABLE [tblNtlog]", conn);
                try
                {
                    // SQL Server refuses to truncate a table referenced by a foreign key, so the
                    // key is dropped before the message table is emptied.
                    executeNonQuery("ALTER TABLE [tblNtlog] DROP CONSTRAINT [FK_tblntlog_tblntlogmessage]", conn);
                    executeNonQuery("TRUNCATE TABLE tblntlogmessage", conn);
                }
                finally
                {
                    // The constraint is recreated in the finally block WITH NOCHECK, so existing
                    // rows are not validated. NOT FOR REPLICATION exempts replication agents from
                    // the check.
                    executeNonQuery(
                        @"ALTER TABLE [tblNtlog] WITH NOCHECK ADD CONSTRAINT [FK_tblntlog_tblntlogmessage] FOREIGN KEY([MessageID]) REFERENCES [tblNtlogMessage] ([MessageID]) NOT FOR REPLICATION",
                        conn);
                    // Enables the recreated constraint so later inserts and updates are checked.
                    executeNonQuery(
                        @"ALTER TABLE [tblNtlog] CHECK CONSTRAINT [FK_tblntlog_tblntlogmessage]",
                        conn);
                }
            }

            this.verify();
        }

        public DatabaseInfo getInfo()
        {
            using (SqlConnection conn = new SqlConnection(this.connString))
            {
                // sp_spaceused with no arguments reports on the current database. Its first result
                // set includes database_size.
                using (SqlCommand cmd = new SqlCommand("sp_spaceused", conn) { CommandTimeout = 1000 })
                {
                    SqlDataAdapter ad = new SqlDataAdapter(cmd);
                    DataTable result = new DataTable();
                    // Fill opens the closed connection for the call and closes it again
                    // afterwards.
                    ad.Fill(result);

                    // The size is passed on as the server formatted it, for example "12.50 MB".
                    string size = result.Rows[0]["database_size"].ToString();

                    // Reports the location as server\catalog.
                    DatabaseInfo info = new DatabaseInfo { connection = this.server + "\\" + this.dbName, size = size };

                    return info;
                }
            }
        }

        public bool canVerifyAndRepair()
        {
            return false;
        }

        public bool verify()
        {
            return true;
        }

        private static void executeNonQuery(string sql, DbConnection conn)
        {
            using (DbCommand cmd = new SqlCommand(sql, (SqlConnection)conn))
            {
                // Allows each statement up to 10000 seconds.
                cmd.CommandTimeout = 10000;
                cmd.ExecuteNonQuery();
            }
        }

        public string getBackupFileExtension()
        {
            return "bak";
        }
    }
}
