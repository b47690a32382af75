// Stands in for SQL Server Compact 4.0's SqlCeConnection: the database file named by "Data Source"
// is an SQLite file, opened through Mono.Data.Sqlite.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        internal readonly SqliteConnection inner = new SqliteConnection();
        private string connectionString = "";

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; }
        }

        public override string Database
        {
            get { return ""; }
        }

        public override string DataSource
        {
            get { return SqlCeDialect.DataSource(connectionString); }
        }

        public override string ServerVersion
        {
            get { return inner.ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return inner.State; }
        }

        /// <summary>
        /// Like SQL Server Compact, a missing file is an error (it is never created here), and
        /// foreign keys are enforced.
        /// </summary>
        public override void Open()
        {
            inner.ConnectionString = SqlCeDialect.ConnectionString(connectionString);
            try
            {
                inner.Open();
                using (SqliteCommand cmd = new SqliteCommand("PRAGMA foreign_keys = ON", inner))
                {
                    cmd.ExecuteNonQuery();
                }
            }
            catch (SqliteException ex)
            {
                inner.Close();
                throw new SqlCeException(ex.Message + " [ Data Source = " + DataSource + " ]", ex);
            }
        }

        public override void Close()
        {
            inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return inner.BeginTransaction(isolationLevel);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand(null, this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
