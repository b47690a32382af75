/*
 * Virtual machine wrapper at this API level that adds nothing, so all behavior comes from the V51v
 * class.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V41v
{
    internal class VsVirtualMachine : V51v.VsVirtualMachine
    {
        #region public functions

        public VsVirtualMachine(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        #endregion
    }
}
