// Stands in for SQL Server Compact 4.0's SqlCeException, SqlCeError and SqlCeErrorCollection,
// made from the SQLite error. ErrorCode is E_FAIL, as DbException gives it.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeException : DbException
    {
        /// <summary>
        /// SQL Server Compact's native error for a duplicate value in a unique index or primary key.
        /// </summary>
        private const int DuplicateValue = 25016;

        internal SqlCeException(SqliteException ex)
            : this(ex.Message, ex)
        {
        }

        internal SqlCeException(string message, SqliteException ex)
            : base(message, ex)
        {
            Errors = new SqlCeErrorCollection(new SqlCeError(
                message.IndexOf("UNIQUE constraint failed", StringComparison.Ordinal) != -1 ? DuplicateValue : (int)ex.ErrorCode));
        }

        internal SqlCeException(string message, int nativeError)
            : base(message)
        {
            Errors = new SqlCeErrorCollection(new SqlCeError(nativeError));
        }

        public SqlCeErrorCollection Errors { get; }

        public int NativeError
        {
            get { return Errors[0].NativeError; }
        }
    }

    public sealed class SqlCeError
    {
        internal SqlCeError(int nativeError)
        {
            NativeError = nativeError;
        }

        public int NativeError { get; }
    }

    public sealed class SqlCeErrorCollection
    {
        private readonly SqlCeError[] errors;

        internal SqlCeErrorCollection(params SqlCeError[] errors)
        {
            this.errors = errors;
        }

        public SqlCeError this[int index]
        {
            get { return errors[index]; }
        }
    }
}
