/*
 * Serializable disk parameters: container format, total sector count, sector size and file system
 * type.
 */
using System;

namespace Jalderia.Common
{
    [Serializable] 
    public struct JalderiaDataDiskParams
    {
        public JalderiaDataDiskFormat    format;
        public UInt64               totalSectors;
        public UInt32               sectorSize;
        public JalderiaFileSystemType    fs;
    }
}
