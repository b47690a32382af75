using System;

namespace Jalderia.Common
{
    // Structure contains computer state.
    [Serializable]
    [Flags]
    public enum JalderiaComputerState
    {
        // Computer state is unspecified.
        Unspecified = 0x00000000,

        // Computer role change is pending. 
        // This means that one or several policies can not be enforced on this 
        // computer until Admin Server will be granted with required component role.
        RolePending = 0x00000001,

        // Partition alignment is pending. 
        // Aligning system disks on the computer 
        // is required to make any backup rules applicable on it.
        PartitionAlignmentPending = 0x00000002,

        // Indicates that computer is running. 
        Online = 0x00000004,

        // Marks computer that was deleted from directory.
        Removed = 0x00000008
    }
}
