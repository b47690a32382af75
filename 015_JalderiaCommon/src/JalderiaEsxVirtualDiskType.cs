/*
 * Virtual disk provisioning kinds: zero means unknown, followed by thin and thick.
 */
using System;

namespace Jalderia.Common
{
    [Serializable]
    public enum JalderiaEsxVirtualDiskType
    {		
	    unknown = 0,
	    thin,
	    thick
    };
}
