using System;

namespace Jalderia.Common
{
    // Specifies data item type.
    [Serializable]
    public enum JalderiaDataItemType
    {
        // Data item type is unknown.
        Unknown = 0,

        // Data item is physical disk.
        Disk,

        // Data item is volume.
        Volume,

        // Data item is Master Boot Record.
        Mbr,

        // Data item is Virtual machine configuration info.
        VmConfig,

        // Report
        Report,

        // Aggregation data item
        Index,
    }
}
