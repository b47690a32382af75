/*
 * Gives the V51v family its own resource pool type, adding only a constructor that passes both
 * arguments to the base.
 */
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51v {
    internal class VsResourcePool : ZENRATEC.Util.VSphere.VsResourcePool {
        public VsResourcePool(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor)
            : base(vsUtil, vimMor) {
        }
    }
}
