/*
 * Host wrapper at this API level that adds nothing, so all behavior comes from the V41v host
 * class.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V41h
{
    internal class VsHostSystem : V41v.VsHostSystem
    {
        #region public functions

        public VsHostSystem(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        #endregion
    }
}
