using System;
using System.Collections.Generic;
using System.Collections;

namespace Jalderia.Common
{
    /// <summary>
    /// <para>
    /// IJalderiaDataStreamManager iterface represents functionality for access to data stream 
    /// management of JALDERIA. 
    /// </para>
    /// <para>
    /// This interface provides operations with data stream instances, i.e. 
    /// create, modify, delete and query information of it.
    /// </para>
    /// </summary>
    public interface IJalderiaDataStreamManager
    {
        #region IJalderiaDataStreamManager Members
        /// <summary>
        /// Create stream.
        /// </summary>
        /// <param name="streamInfo">Information about data stream.</param>
        void CreateStream(Guid catalogId, ref JalderiaDataStreamInfo streamInfo);
        
        /// <summary>
        /// Create dependent stream.
        /// </summary>
        /// <param name="streamInfo">Information about data stream.</param>
        /// <param name="parentBackupType">Parent backup type</param>
        void CreateStream(Guid catalogId, ref JalderiaDataStreamInfo streamInfo, JalderiaBackupType parentBackupType);
        
        /// <summary>
        /// Get info about data stream.
        /// </summary>
        /// <param name="streamInfo">Information about data stream.</param>
        /// <returns>True on success, false if NOT FOUND.</returns>
        bool GetStream(Guid catalogId, ref JalderiaDataStreamInfo streamInfo);
        /// <summary>
        /// Delete data stream.
        /// </summary>
        /// <param name="streamId">Identifier of the stream being deleted.</param>
        void DeleteStream(Guid catalogId, Guid streamId);
        /// <summary>
        /// Update data stream properties.
        /// </summary>
        /// <param name="streamId">Identifier of the data stream being updated.</param>
        /// <param name="properties">Properties being updated.</param>
        void UpdateStreamProperties(Guid catalogId, Guid streamId, Hashtable properties);

        /// <summary>
        /// Close data stream.
        /// </summary>
        /// <param name="streamId">Identifier of the data stream being closed.</param>
        void CompleteStream(Guid catalogId, Guid streamId);

        /// <summary>
        /// Retrieve streams binded with specified item.
        /// </summary>
        /// <param name="itemId">Identifier of item which streams are queried for.</param>
        /// <returns>List of stream information.</returns>
        List<JalderiaDataStreamInfo> EnumStreams(Guid catalogId, Guid itemId);
        /// <summary>
        /// Check if data stream is completed.
        /// </summary>
        /// <param name="streamId">Data stream identifier.</param>
        /// <returns>True if data ststream if completed.</returns>
        bool IsCompletedStream(Guid catalogId, Guid streamId);
        /// <summary>
        /// Get last completed stream info by backup record.
        /// </summary>
        /// <param name="catalogId">Catalog identifier.</param>
        /// <param name="backupType">Backup type.</param>
        /// <param name="itemPath">Item path.</param>
        /// <param name="itemName">Item name.</param>
        /// <param name="streamName">Stream name.</param>
        /// <param name="streamInfo">Returned stream info.</param>
        /// <returns>True on success, false otherwise.</returns>
        bool GetLastStream(Guid catalogId, JalderiaBackupType backupType, string[] itemPath, string itemName, string streamName,out JalderiaDataStreamInfo streamInfo);
        /// <summary>
        /// Open data stream by identifier.
        /// </summary>
        /// <param name="catalogId">Catalog identifier.</param>
        /// <param name="streamId">Stream identifier.</param>
        IJalderiaDataStream GetDataStream(Guid catalogId, Guid streamId);
        #endregion
    }
}
