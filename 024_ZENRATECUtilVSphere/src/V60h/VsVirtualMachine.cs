/*
 * Gives the V60h family a virtual machine type that inherits everything from V51h.VsVirtualMachine
 * unchanged.
 */
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V60h {
    internal class VsVirtualMachine : V51h.VsVirtualMachine {
        public VsVirtualMachine(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor) : base(vsUtil, vimMor) {
        }
    }
}
