/*
 * Datacenter wrapper at this API level that adds nothing, so all behavior comes from the V41v
 * datacenter.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V41h
{
    internal class VsDatacenter : V41v.VsDatacenter
    {
        #region public functions

        public VsDatacenter(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        #endregion
    }
}
