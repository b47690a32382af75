using System.Collections.Generic;

namespace Jalderia.Common
{
    /// <summary>
    /// The interface specifies functionality for backup item hierarchy navigation.
    /// </summary>
    public interface IJalderiaBackupItemNavigator
    {
        #region Interface IJalderiaBackupItemNavigator Members

        /// <summary>
        /// Enums the backup items.
        /// </summary>
        /// <param name="path">The item's path.</param>
        List<JalderiaBackupItemInfo> EnumBackupItems(string[] path);

        #endregion
    }
}
