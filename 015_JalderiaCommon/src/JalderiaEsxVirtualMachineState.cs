/*
 * Virtual machine lifecycle states starting at zero, including pending creation and pending
 * deletion.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public enum JalderiaEsxVirtualMachineState
    {
	    Unknown = 0,
	    CreationPending,
	    Created,
        DeletionPending
    };
}
