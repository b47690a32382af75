using System;
using System.Collections.Generic;

namespace Jalderia.Common
{
    /// <summary>
    /// Interface provides access to physical disk data stream of server. 
    /// </summary>
    public interface IJalderiaDiskStreamManager
    {
        /// <summary>
        /// Return IJalderiaDataStream instance which provides stream to specified physical disk.
        /// </summary>
        IJalderiaDataStream GetDataStream(UInt32 diskNumber);

        /// <summary>
        /// Enum physical disks.
        /// </summary>
        List<JalderiaPhysicalDiskInfo> EnumPhysicalDisks();
    }
}
