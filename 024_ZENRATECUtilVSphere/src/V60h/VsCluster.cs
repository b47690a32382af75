/*
 * Gives the V60h family a cluster type that inherits everything from V51h.VsCluster unchanged.
 */
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V60h {
    internal class VsCluster : V51h.VsCluster {
        public VsCluster(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor)
            : base(vsUtil, vimMor) {
        }
    }
}
