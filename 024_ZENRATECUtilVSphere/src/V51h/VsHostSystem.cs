/*
 * Host wrapper at this API level that adds nothing, so all behavior comes from the V51v host
 * class.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51h
{
    internal class VsHostSystem : V51v.VsHostSystem
    {
        #region public functions

        public VsHostSystem(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        #endregion
    }
}
