using System.Data.Common;
using System.Threading;

namespace Jalderia.Common
{
    /// <summary>
    /// The interface specifies functionality of database connection factory type.
    /// </summary>
    public interface IJalderiaConnectionFactory
    {
        #region Interface IJalderiaConnectionFactory Members
        /// <summary>
        /// Create database connections.
        /// </summary>
        /// <returns>Database connection.</returns>
        DbConnection CreateConnection();
        /// <summary>
        /// Return connection string.
        /// </summary>
        string ConnectionString { get; }
        /// <summary>
        /// Trhead synchronization lock.
        /// </summary>
        ReaderWriterLock Locker { get; }
        #endregion
    }
}
