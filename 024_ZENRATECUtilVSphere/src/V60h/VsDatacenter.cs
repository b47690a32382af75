/*
 * Gives the V60h family a datacenter type that inherits everything from V51h.VsDatacenter
 * unchanged.
 */
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;
namespace ZENRATEC.Util.VSphere.V60h {
    internal class VsDatacenter : V51h.VsDatacenter {
        public VsDatacenter(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor)
            : base(vsUtil, vimMor) {
        }
    }
}
