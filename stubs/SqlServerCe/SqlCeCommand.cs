// Stands in for SQL Server Compact 4.0's SqlCeCommand: the text is handed to SQLite after the
// dialect changes in SqlCeDialect.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string commandText)
        {
            CommandText = commandText;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get; set; }

        /// <summary>
        /// Kept for the callers; SQLite statements have no time limit.
        /// </summary>
        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; } = CommandType.Text;

        public new SqlCeConnection Connection { get; set; }

        public new SqlCeParameterCollection Parameters
        {
            get { return parameters; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return Connection; }
            set { Connection = (SqlCeConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return parameters; }
        }

        protected override DbTransaction DbTransaction { get; set; }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlCeParameter();
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                if (SqlCeDialect.AlterConstraint(CommandText, Connection.inner))
                {
                    return 0;
                }
                using (SqliteCommand cmd = ToSqlite())
                {
                    return cmd.ExecuteNonQuery();
                }
            }
            catch (SqliteException ex)
            {
                throw Error(ex);
            }
        }

        public override object ExecuteScalar()
        {
            try
            {
                using (SqliteCommand cmd = ToSqlite())
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    return reader.Read() && reader.FieldCount > 0 ? SqlCeDataReader.Value(reader.GetValue(0), reader.GetDataTypeName(0)) : null;
                }
            }
            catch (SqliteException ex)
            {
                throw Error(ex);
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            try
            {
                return new SqlCeDataReader(ToSqlite().ExecuteReader(behavior));
            }
            catch (SqliteException ex)
            {
                throw Error(ex);
            }
        }

        /// <summary>
        /// SQL Server Compact's error for a broken foreign key names the key; SQLite's does not.
        /// </summary>
        private SqlCeException Error(SqliteException ex)
        {
            if (ex.Message.IndexOf("FOREIGN KEY constraint failed", StringComparison.Ordinal) != -1)
            {
                using (SqliteCommand cmd = ToSqlite())
                {
                    string name = SqlCeDialect.ForeignKey(cmd);
                    if (name != null)
                    {
                        return new SqlCeException("A foreign key value cannot be inserted because a corresponding primary key value does not exist. [ Foreign key constraint name = " + name + " ]", 25025);
                    }
                }
            }
            return new SqlCeException(ex);
        }

        private SqliteCommand ToSqlite()
        {
            SqliteCommand cmd = new SqliteCommand(SqlCeDialect.Translate(CommandText), Connection.inner);
            foreach (SqlCeParameter p in parameters)
            {
                cmd.Parameters.Add(new SqliteParameter(p.ParameterName, p.Value ?? DBNull.Value));
            }
            return cmd;
        }
    }
}
