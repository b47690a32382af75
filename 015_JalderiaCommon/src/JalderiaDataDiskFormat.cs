using System;
using System.ComponentModel;

namespace Jalderia.Common
{
    /// <summary>Specifies disk format.</summary>
    [Serializable]
    public enum JalderiaDataDiskFormat : uint
    {
        /// <summary>VMware Virtual Disk</summary>
        VMDK    = 0x00000001,

        /// <summary>Microsoft Virtual Hard Disk</summary>
        VHD     = 0x00000002,

        /// <summary>T-fleX Hard Disk Container</summary>
        HDD     = 0x00000004,

        /// <summary>Virtual Box Disk Container</summary>
        VDI     = 0x00000008,
    }
}
