/*
 * Creates the version-specific object wrappers for standalone host connections at API versions
 * 6.0, 6.5, 6.7 and 7.0. Everything else is inherited from the 5.x host utility. Only the five
 * creation methods are overridden, so virtual machines, datastores, hosts, clusters and
 * datacenters found through this session come back as V60h types. VsUtil.GetInstance selects this
 * class when the server reports the HostAgent API type.
 */
using AppUtil;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V60h
{
    internal class VsUtilV60h : V51h.VsUtilV51h
    {
        public VsUtilV60h(ExtendedAppUtil cb, string uid)
            : base(cb, uid)
        {
        }

        /// <summary>
        /// Each factory passes this utility as the owner, so the wrapper's later queries run over
        /// the same session.
        /// </summary>
        public override ZENRATEC.Util.VSphere.VsVirtualMachine CreateVirtualMachine(ManagedObjectReference vimMor)
        {
            return new V60h.VsVirtualMachine(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsDatastore CreateDatastore(ManagedObjectReference vimMor)
        {
            return new V60h.VsDatastore(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsHostSystem CreateHostSystem(ManagedObjectReference vimMor)
        {
            return new V60h.VsHostSystem(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsCluster CreateCluster(ManagedObjectReference vimMor)
        {
            return new V60h.VsCluster(this, vimMor);
        }

        public override ZENRATEC.Util.VSphere.VsDatacenter CreateDatacenter(ManagedObjectReference vimMor)
        {
            return new V60h.VsDatacenter(this, vimMor);
        }
    }
}
