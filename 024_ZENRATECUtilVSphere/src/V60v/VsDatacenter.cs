/*
 * Datacenter wrapper for vCenter sessions that keeps the 5.x behavior unchanged.
 */
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V60v
{
    class VsDatacenter : V51v.VsDatacenter
    {
        public VsDatacenter(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
        {
        }
    }
}
