using System;
using System.Collections.Generic;
using System.Collections;

namespace Jalderia.Common
{
    /// <summary>
    /// <para>
    /// IJalderiaDataSessionManager iterface represents functionality for access to data session 
    /// management of JALDERIA. 
    /// </para>
    /// <para>
    /// This interface provides operations with data session instances.
    /// </para>
    /// </summary>
    public interface IJalderiaDataSessionManager
    {
        #region IJalderiaDataSessionManager Members
        /// <summary>
        /// Create data session.
        /// </summary>
        /// <param name="sessionInfo">Information about data session.</param>
        void CreateSession(Guid computerId, ref JalderiaDataSessionInfo sessionInfo);
        /// <summary>
        /// Get info about data session.
        /// </summary>
        /// <param name="sessionInfo">Information about data session.</param>
        /// <returns>True on success, false if NOT FOUND.</returns>
        bool GetSession(Guid computerId, ref JalderiaDataSessionInfo sessionInfo);
        /// <summary>
        /// Delete data session.
        /// </summary>
        /// <param name="seesionId">Identifier of the data session being deleted.</param>
        void DeleteSession(Guid computerId, Guid seesionId);
        /// <summary>
        /// Update data session properties.
        /// </summary>
        /// <param name="sessionId">Identifier of the data session being updated.</param>
        /// <param name="properties">Properties being updated.</param>
        void UpdateSessionProperties(Guid computerId, Guid sessionId, Hashtable properties);
        /// <summary>
        /// Close data session.
        /// </summary>
        /// <param name="sessionId">Identifier of the data session being closed.</param>
        void CompleteSession(Guid computerId, Guid sessionId);
        /// <summary>
        /// Enum data sessions of specified directory / item. With same item path and name (but different backup type).
        /// </summary>
        /// <param name="computerId">Computer Id.</param>
        /// <param name="path">Item path.</param>
        /// <param name="name">Item name.</param>
        List<JalderiaDataSessionInfo> EnumItemSessions(Guid computerId, String[] path, String name);
        /// <summary>
        /// Enum data sessions of specified computer or cloud.
        /// </summary>
        /// <param name="computerId">Computer Id.</param>
        /// <returns>List of sessions.</returns>
        List<JalderiaDataSessionInfo> EnumSessions(Guid computerId);

        /// <summary>
        /// Check if data session is completed.
        /// </summary>
        /// <param name="sessionId">Data session identifier.</param>
        /// <returns>True if data session if completed.</returns>
        bool IsCompletedSession(Guid computerId, Guid sessionId);

        /// <summary>
        /// Get last completed session info by backup record.
        /// </summary>
        /// <param name="computerId">Computer identifier.</param>
        /// <param name="backupType">Backup type.</param>
        /// <param name="sessionInfo">Returned session info.</param>
        /// <returns>True on success, false otherwise.</returns>
        bool GetLastSession(Guid computerId, JalderiaBackupType backupType, out JalderiaDataSessionInfo sessionInfo);
        #endregion
    }
}
