/*
 * Resolves a datacenter's vmFolder property into a folder wrapper, created through the helper's
 * factory so that the folder type matches the helper in use.
 */
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51v {
    internal class VsDatacenter : ZENRATEC.Util.VSphere.VsDatacenter {
        public VsDatacenter(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor)
            : base(vsUtil, vimMor) {
        }

        public override bool GetVmFolder() {
            Vim25Api.ManagedObjectReference vmFolderMor = (Vim25Api.ManagedObjectReference)_vsUtil.GetDynamicProperty(VimMor, "vmFolder");
            // The cast needs the helper's CreateFolder to return this namespace's VsFolder or a
            // subclass, as VsUtilV51v's does.
            _vmFolder = (VsFolder)_vsUtil.CreateFolder(vmFolderMor);
            return true;
        }
    }
}
