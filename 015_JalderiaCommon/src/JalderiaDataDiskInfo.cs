/*
 * Serializable description of one disk: its number, size, sector size, geometry and model number.
 */
using System;

namespace Jalderia.Common
{
    // Structure contains disk info.
    [Serializable]
    public struct JalderiaDataDiskInfo
    {
        public UInt32               diskN;
        public UInt64               size;
        public UInt32               sectorSize;
        /// <summary>
        /// A nested value struct, so it is copied along with the record.
        /// </summary>
        public JalderiaDataDiskGeometry  geometry;
        public String               modelNumber;
    }
}
