/*
 * Marked obsolete; a progress callback that receives current and total counts.
 */
using System;

namespace Jalderia.Common
{
    [Obsolete]
    public delegate void JalderiaEsxVirtualMachineProgressHandler(Int32 current, Int32 total);

}
