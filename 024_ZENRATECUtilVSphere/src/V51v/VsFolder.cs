/*
 * Gives the V51v family its own folder type. It only forwards the helper and the reference to the
 * shared base.
 */
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51v {
    internal class VsFolder : ZENRATEC.Util.VSphere.VsFolder {
        public VsFolder(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor)
            : base(vsUtil, vimMor) {
        }
    }
}
