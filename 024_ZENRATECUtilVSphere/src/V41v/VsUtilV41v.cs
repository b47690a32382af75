/*
 * Factory for the V41v level: each Create method wraps a managed object reference in this
 * namespace's wrapper class. Objects built through this VsUtil instance, such as the hosts in a
 * datastore's mount lists, therefore get V41v classes. Everything else comes from VsUtilV51v.
 */
using AppUtil;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V41v
{
    internal class VsUtilV41v : V51v.VsUtilV51v
    {
        #region public functions

        public VsUtilV41v(ExtendedAppUtil cb, string uid)
            : base(cb, uid)
        {
        }

        public override VSphere.VsVirtualMachine CreateVirtualMachine(ManagedObjectReference vimMor)
        {
            return new VsVirtualMachine(this, vimMor);
        }

        public override VSphere.VsDatastore CreateDatastore(ManagedObjectReference vimMor)
        {
            return new VsDatastore(this, vimMor);
        }

        public override VSphere.VsHostSystem CreateHostSystem(ManagedObjectReference vimMor)
        {
            return new VsHostSystem(this, vimMor);
        }

        public override VSphere.VsCluster CreateCluster(ManagedObjectReference vimMor)
        {
            return new VsCluster(this, vimMor);
        }

        public override VSphere.VsDatacenter CreateDatacenter(ManagedObjectReference vimMor)
        {
            return new VsDatacenter(this, vimMor);
        }

        #endregion
    }
}
