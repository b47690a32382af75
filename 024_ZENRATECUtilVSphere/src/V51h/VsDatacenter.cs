/*
 * Datacenter wrapper at this API level that adds nothing, so all behavior comes from the V51v
 * datacenter.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51h
{
    internal class VsDatacenter : V51v.VsDatacenter
    {
        #region public functions

        public VsDatacenter(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        #endregion
    }
}
