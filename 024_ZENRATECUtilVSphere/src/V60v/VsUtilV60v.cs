/*
 * Creates the version-specific object wrappers for vCenter connections at API versions 6.0, 6.5,
 * 6.7 and 7.0. Everything else is inherited from the 5.x vCenter utility. Only the five creation
 * methods are overridden, so objects found through this session come back as V60v types.
 * VsUtil.GetInstance selects this class when the server reports the VirtualCenter API type.
 */
using AppUtil;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V60v
{
    internal class VsUtilV60v : V51v.VsUtilV51v
    {
        public VsUtilV60v(ExtendedAppUtil cb, string uid)
            : base(cb, uid)
        {
        }

        public override ZENRATEC.Util.VSphere.VsVirtualMachine CreateVirtualMachine(ManagedObjectReference vimMor)
        {
            return new V60v.VsVirtualMachine(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsDatastore CreateDatastore(ManagedObjectReference vimMor)
        {
            return new V60v.VsDatastore(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsHostSystem CreateHostSystem(ManagedObjectReference vimMor)
        {
            return new V60v.VsHostSystem(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsCluster CreateCluster(ManagedObjectReference vimMor)
        {
            return new V60v.VsCluster(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsDatacenter CreateDatacenter(ManagedObjectReference vimMor)
        {
            return new V60v.VsDatacenter(this, vimMor);
        }
    }
}
