using System;

namespace Jalderia.Common
{
    // Specifies result of Agent partition alignment opertion.
    [Serializable]
    [Flags]
    public enum JalderiaAlignmentFlag : uint
    {
        // State of Agent parition alignment is unknown.
         Unknown = 0,

        // Partition alignment is required for at least one of disks.
         AlignmentRequired = 0x00000001,

        // Computer reboot is required for Partition alignment.
         RebootRequired = 0x00000002,

        // Partition alignment is not required for system disks.
         AlreadyAligned = 0x00000004
    }
}
