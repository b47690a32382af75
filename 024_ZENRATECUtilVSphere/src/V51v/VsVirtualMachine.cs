/*
 * Loads a virtual machine's config, resource pool, runtime host and VM folder into the shared
 * VsVirtualMachine base. GetVmFolder compares against _hostSystem, which GetRuntime sets, so the
 * runtime should be read first. It then scans the hosts of every datacenter for that host and
 * takes the matching datacenter's VmFolder.
 */
using System;
using System.Collections.Concurrent;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51v {
    internal class VsVirtualMachine : ZENRATEC.Util.VSphere.VsVirtualMachine {
        public VsVirtualMachine(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor) : base(vsUtil, vimMor) {
        }

        /// <summary>
        /// find vm folder which is in vm's datacenter
        /// </summary>
        /// <returns></returns>
        public override bool GetVmFolder() {
            // get all datacenter which includes this vm
            foreach(VsDatacenter dc in _vsUtil.GetDataCenter()) {
                // Hosts are matched by Equals between host wrappers. If no datacenter lists the
                // host, _vmFolder keeps its previous value and the method still returns true.
                if(_vsUtil.GetDCHostSystemList(dc.VimMor).FindIndex(item => item.Equals(_hostSystem)) >= 0) {
                    _vmFolder = dc.VmFolder;
                    break;
                }
            }
            return true;
        }

        public override bool GetVmConfig() {
            Vim25Api.VirtualMachineConfigInfo vmConfig = (Vim25Api.VirtualMachineConfigInfo)_vsUtil.GetDynamicProperty(_vimMor, "config");
            Vim25Api.VirtualMachineFileInfo fileInfo = vmConfig.files;
            // The vmx path comes from config.files, while the name comes from config itself.
            _vmxPath = fileInfo.vmPathName;
            _vmName = vmConfig.name;
            return true;
        }

        public override bool GetResourcePool() {
            Vim25Api.ManagedObjectReference rpMor = (Vim25Api.ManagedObjectReference)_vsUtil.GetDynamicProperty(_vimMor, "resourcePool");
            _resourcePool = (VsResourcePool)_vsUtil.CreateResourcePool(rpMor);
            return true;
        }

        public override bool GetRuntime() {
            _runtime = (Vim25Api.VirtualMachineRuntimeInfo)_vsUtil.GetDynamicProperty(_vimMor, "runtime");
            Vim25Api.ManagedObjectReference hostMor = _runtime.host;
            // The host wrapper is built by the helper, so its concrete type follows the helper in
            // use.
            _hostSystem = _vsUtil.CreateHostSystem(hostMor);
            return true;
        }
    }
}
