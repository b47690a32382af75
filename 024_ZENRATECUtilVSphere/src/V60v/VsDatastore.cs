/*
 * Datastore wrapper for vCenter sessions at 6.0 to 7.0 that keeps the 5.x behavior unchanged.
 */
using AppUtil;
using Vim25Api;


namespace ZENRATEC.Util.VSphere.V60v
{
    internal class VsDatastore : V51v.VsDatastore
    {
        public VsDatastore(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }
    }
}
