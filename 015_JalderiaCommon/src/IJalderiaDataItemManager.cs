using System;
using System.Collections.Generic;
using System.Collections;

namespace Jalderia.Common
{
    /// <summary>
    /// <para>
    /// IJalderiaDataItemManager iterface represents functionality for access to data item management of JALDERIA. 
    /// This interface provides operations with data item instances.
    /// </para>    
    /// </summary>
    public interface IJalderiaDataItemManager
    {
        #region Interface IJalderiaDataItemManager Members
        /// <summary>
        /// Create item.
        /// </summary>
        /// <param name="itemInfo">Information about data item.</param>
        void CreateItem(Guid computerId, ref JalderiaDataItemInfo itemInfo);
        /// <summary>
        /// Get info about item.
        /// </summary>
        /// <param name="itemInfo">Information about data item.</param>
        /// <returns>True on success, false if NOT FOUND.</returns>
        bool GetItem(Guid computerId, ref JalderiaDataItemInfo itemInfo);
        /// <summary>
        /// Delete item.
        /// </summary>
        /// <param name="itemId">Identifier of the item being deleted.</param>
        void DeleteItem(Guid computerId, Guid itemId);
        /// <summary>
        /// Update item properties.
        /// </summary>
        /// <param name="itemId">Identifier of the item being updated.</param>
        /// <param name="properties">Properties being updated.</param>
        void UpdateItemProperties(Guid computerId, Guid itemId, Hashtable properties);
        /// <summary>
        /// Close item.
        /// </summary>
        /// <param name="itemId">Identifier of the item being closed.</param>
        void CompleteItem(Guid computerId, Guid itemId);
        /// <summary>
        /// Enum items in session.
        /// </summary>
        /// <param name="computerId">Computer identifier.</param>
        /// <param name="sessionId">Backup session identifier.</param>
        /// <returns>List of items.</returns>
        List<JalderiaDataItemInfo> EnumSessionItems(Guid computerId, Guid sessionId);
        /// <summary>
        /// Enum items in parent container.
        /// </summary>
        /// <param name="parentId">Identifier of the parent container.</param>
        /// <returns>List of items.</returns>
        List<JalderiaDataItemInfo> EnumItems(Guid computerId, Guid parentId);
        /// <summary>
        /// Enum items on specified path in session timing interval.
        /// </summary>
        /// <param name="computerId">Computer identifier.</param>
        /// <param name="path">The folder path.</param>
        /// <param name="taskTimingBegin">The start backup session timestamp.</param>
        /// <param name="taskTimingEnd">the finish backup session timestamp.</param>
        /// <returns>List of items.</returns>
        List<JalderiaDataItemInfo> EnumItems(Guid computerId, string[] path, DateTime taskTimingBegin, DateTime taskTimingEnd);
        /// <summary>
        /// Get last item backup up to specified backup type.
        /// </summary>
        /// <param name="path">Item path.</param>
        /// <param name="name">Item name.</param>
        /// <param name="backupType">Backup type.</param>
        /// <param name="itemInfo">Returned item info.</param>
        /// <returns>True on success, false if NOT FOUND.</returns>
        bool GetLastItem(Guid computerId, JalderiaBackupType backupType, string[] path, string name, out JalderiaDataItemInfo itemInfo);
        /// <summary>
        /// Check if item if completed.
        /// </summary>
        /// <param name="itemId">Item identifier.</param>
        /// <returns>True if item if completed.</returns>
        bool IsCompletedItem(Guid computerId, Guid itemId);
        #endregion
    }
}
