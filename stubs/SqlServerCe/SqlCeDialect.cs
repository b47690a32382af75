// Part of the SQL Server Compact 4.0 stand-in: the one place where SQL Server Compact's connection
// strings and SQL are carried over to SQLite. Everything else is handed to SQLite as given.
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal static class SqlCeDialect
    {
        /// <summary>
        /// SQL Server Compact's INFORMATION_SCHEMA.COLUMNS view, made from SQLite's catalogue.
        /// Table names compare without regard to case, as in SQL Server Compact.
        /// </summary>
        private const string Columns =
            "(SELECT m.name COLLATE NOCASE AS TABLE_NAME, p.name AS COLUMN_NAME FROM sqlite_master m JOIN pragma_table_info(m.name) p WHERE m.type = 'table')";

        private static readonly Regex DropConstraint = new Regex(
            @"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+DROP\s+CONSTRAINT\s+\[?(\w+)\]?\s*;?\s*$", RegexOptions.IgnoreCase);

        private static readonly Regex AddConstraint = new Regex(
            @"^\s*ALTER\s+TABLE\s+\[?(\w+)\]?\s+ADD\s+CONSTRAINT\s+\[?(\w+)\]?\s+(FOREIGN\s+KEY\b.*?)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        internal static string Translate(string sql)
        {
            return Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.COLUMNS\b", Columns, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// The file named by "Data Source"; Windows path separators are turned into this
        /// system's.
        /// </summary>
        internal static string DataSource(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object path;
            builder.TryGetValue("data source", out path);
            return ((path as string) ?? "").Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// SQLite's connection string: the same file, which must exist; "default lock timeout"
        /// (milliseconds) becomes the busy timeout (seconds). The size limits have no counterpart.
        /// </summary>
        internal static string ConnectionString(string connectionString)
        {
            DbConnectionStringBuilder source = new DbConnectionStringBuilder { ConnectionString = connectionString };
            DbConnectionStringBuilder target = new DbConnectionStringBuilder();
            target["Data Source"] = DataSource(connectionString);
            target["FailIfMissing"] = "True";
            object timeout;
            if (source.TryGetValue("default lock timeout", out timeout))
            {
                target["Default Timeout"] = Math.Max(1, Convert.ToInt32(timeout) / 1000);
            }
            return target.ConnectionString;
        }

        /// <summary>
        /// SQLite has no ALTER TABLE ... ADD/DROP CONSTRAINT: a foreign key is added to or taken
        /// from the table's CREATE TABLE text in the catalogue (the table's rows are stored the
        /// same either way). Returns false for any other statement.
        /// </summary>
        internal static bool AlterConstraint(string sql, SqliteConnection conn)
        {
            Match drop = DropConstraint.Match(sql);
            Match add = AddConstraint.Match(sql);
            if (!drop.Success && !add.Success)
            {
                return false;
            }
            string table = (drop.Success ? drop : add).Groups[1].Value;
            string name = (drop.Success ? drop : add).Groups[2].Value;

            string create = Convert.ToString(Scalar(conn, "SELECT sql FROM sqlite_master WHERE type = 'table' AND name = @t COLLATE NOCASE", table));
            if (create == "")
            {
                throw new SqlCeException("The specified table does not exist. [ " + table + " ]", 1);
            }
            Regex existing = new Regex(@",\s*CONSTRAINT\s+\[?" + name + @"\]?\s.*?(?=,\s*CONSTRAINT\s|\)\s*$)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            bool exists = existing.IsMatch(create);
            if (drop.Success && !exists)
            {
                throw new SqlCeException("The constraint specified does not exist. [ " + name + " ]", 1);
            }
            if (add.Success && exists)
            {
                throw new SqlCeException("A constraint already exists with this name. [ " + name + " ]", 1);
            }

            string changed = drop.Success
                ? existing.Replace(create, "")
                : create.Substring(0, create.LastIndexOf(')')) + ", CONSTRAINT [" + name + "] " + add.Groups[3].Value + ")";
            WriteCreate(conn, table, changed);

            if (add.Success && Scalar(conn, "PRAGMA foreign_key_check([" + table + "])", null) != null)
            {
                WriteCreate(conn, table, create);
                throw new SqlCeException("The constraint cannot be added: existing rows violate it. [ " + name + " ]", 1);
            }
            return true;
        }

        private static void WriteCreate(SqliteConnection conn, string table, string create)
        {
            long version = Convert.ToInt64(Scalar(conn, "PRAGMA schema_version", null));
            Scalar(conn, "PRAGMA writable_schema = ON", null);
            try
            {
                Scalar(conn, "UPDATE sqlite_master SET sql = @t WHERE type = 'table' AND name = '" + table + "' COLLATE NOCASE", create);
            }
            finally
            {
                Scalar(conn, "PRAGMA writable_schema = OFF", null);
            }
            // A new schema version makes SQLite read the changed catalogue again.
            Scalar(conn, "PRAGMA schema_version = " + (version + 1), null);
        }

        private static object Scalar(SqliteConnection conn, string sql, string value)
        {
            using (SqliteCommand cmd = new SqliteCommand(sql, conn))
            {
                if (value != null)
                {
                    cmd.Parameters.Add(new SqliteParameter("@t", value));
                }
                return cmd.ExecuteScalar();
            }
        }
    }
}
