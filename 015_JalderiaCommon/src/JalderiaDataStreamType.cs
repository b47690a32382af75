using System;

namespace Jalderia.Common
{
    // Specifies type of data stream.
    [Serializable]
    public enum JalderiaDataStreamType
    {
        // Regular file.
        File,

        // T-flex container or T-flex container slice or equivalent representation.
        Disk,

        // Stream of sectors of physical disk.
        PhysicalDisk
    }
}
