/*
 * Gives the V60h family a datastore type that inherits everything from V51h.VsDatastore unchanged.
 */
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;


namespace ZENRATEC.Util.VSphere.V60h {
    internal class VsDatastore : V51h.VsDatastore {
        public VsDatastore(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor)
            : base(vsUtil, vimMor) {
        }
    }
}
