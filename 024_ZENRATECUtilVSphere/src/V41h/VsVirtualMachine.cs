/*
 * Virtual machine wrapper at this API level that adds nothing, so all behavior comes from the V41v
 * class.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V41h
{
    internal class VsVirtualMachine : V41v.VsVirtualMachine
    {
        #region public functions

        public VsVirtualMachine(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        #endregion
    }
}
