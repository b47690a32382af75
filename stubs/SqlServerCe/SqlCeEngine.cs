// Stands in for SQL Server Compact 4.0's SqlCeEngine: verify, shrink and compact done by SQLite on
// the same file (integrity_check and VACUUM); repair copies the rows SQLite can read into a new file.
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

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
        /// Writes a new database with the same schema into the file of the given connection string:
        /// each table gets the rows SQLite can read, then the indexes, triggers and views are made
        /// anew. Rows on a damaged page are lost.
        /// </summary>
        public void Repair(string connectionString, RepairOption option)
        {
            string target = SqlCeDialect.DataSource(string.IsNullOrEmpty(connectionString) ? this.connectionString : connectionString);
            string temp = target + ".tmp";
            File.Delete(temp);
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + temp))
            {
                conn.Open();
                // A read that meets damage inside a transaction fails the transaction: each row is
                // written on its own, without journal or sync (the file is put in place only when done).
                Command(conn, "PRAGMA synchronous = OFF; PRAGMA journal_mode = OFF", null).ExecuteNonQuery();
                Command(conn, "ATTACH DATABASE @p AS damaged", new Uri(SqlCeDialect.DataSource(this.connectionString)).AbsoluteUri + "?mode=ro").ExecuteNonQuery();
                List<string[]> schema = new List<string[]>();
                using (SqliteDataReader reader = Command(conn, "SELECT type, name, sql FROM damaged.sqlite_master WHERE sql NOT NULL AND name NOT LIKE 'sqlite!_%' ESCAPE '!' ORDER BY type <> 'table', rowid", null).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        schema.Add(new[] { reader.GetString(0), reader.GetString(1), reader.GetString(2) });
                    }
                }
                foreach (string[] item in schema)
                {
                    Command(conn, item[2], null).ExecuteNonQuery();
                    if (item[0] == "table")
                    {
                        CopyRows(conn, item[1]);
                    }
                }
            }
            File.Copy(temp, target, true);
            File.Delete(temp);
        }

        /// <summary>
        /// Copies a table's rows one at a time in rowid order. Where damage stops the reading, the
        /// first rowid from which the table reads again is sought (doubling the stride past the
        /// damage, then halving back), so only the rows SQLite cannot read are lost.
        /// </summary>
        private static void CopyRows(SqliteConnection conn, string table)
        {
            long next = long.MinValue;
            while (true)
            {
                try
                {
                    using (SqliteDataReader rows = Command(conn, "SELECT rowid FROM damaged.[" + table + "] WHERE rowid >= @p ORDER BY rowid", next).ExecuteReader())
                    {
                        while (rows.Read())
                        {
                            long id = rows.GetInt64(0);
                            next = id + 1;
                            Command(conn, "INSERT INTO main.[" + table + "] SELECT * FROM damaged.[" + table + "] WHERE rowid = @p", id).ExecuteNonQuery();
                        }
                    }
                    return;
                }
                catch (SqliteException)
                {
                    long bad = next;
                    for (long step = 1; !Readable(conn, table, next); step *= 2)
                    {
                        bad = next;
                        if (step > long.MaxValue - next)
                        {
                            return;
                        }
                        next += step;
                    }
                    while (next - bad > 1)
                    {
                        long middle = bad + (next - bad) / 2;
                        if (Readable(conn, table, middle))
                        {
                            next = middle;
                        }
                        else
                        {
                            bad = middle;
                        }
                    }
                }
            }
        }

        private static bool Readable(SqliteConnection conn, string table, long from)
        {
            try
            {
                Command(conn, "SELECT rowid FROM damaged.[" + table + "] WHERE rowid >= @p ORDER BY rowid LIMIT 1", from).ExecuteScalar();
                return true;
            }
            catch (SqliteException)
            {
                return false;
            }
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object value)
        {
            SqliteCommand cmd = new SqliteCommand(sql, conn);
            cmd.Parameters.AddWithValue("@p", value);
            return cmd;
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
