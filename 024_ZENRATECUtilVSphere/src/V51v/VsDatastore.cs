/*
 * Wraps one datastore and loads its details on demand. Each Get method reads one property of the
 * datastore through the helper's GetDynamicProperty, converts it and stores the result in a field
 * of the shared VsDatastore base, returning false when the datastore is of the wrong kind. Related
 * objects such as hosts, virtual machines and the browser are built through the helper's factory
 * methods, so they come from the same family of wrappers. GetIscsiNas builds on other results: it
 * reads IsIscsi, the mounted and unmounted host lists and ScsiDiskNames, and then asks each host
 * to match disk names against its iSCSI paths.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51v {
    internal class VsDatastore : ZENRATEC.Util.VSphere.VsDatastore {
        public VsDatastore(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor) : base(vsUtil, vimMor) {
        }

        /// <summary>
        /// Get host list, can't get host name simultaneously
        /// </summary>
        /// <returns></returns>
        public override bool GetHostMountList() {
            // Both lists are replaced on each call, so a second call starts fresh rather than
            // appending to the first.
            _mountedHostList = new List<ZENRATEC.Util.VSphere.VsHostSystem>();
            _unmountedHostList = new List<ZENRATEC.Util.VSphere.VsHostSystem>();
            // The host property holds one DatastoreHostMount per attached host, and each is sorted
            // by its mountInfo.mounted flag. For example, three entries with flags true, false,
            // true give two mounted hosts and one unmounted host.
            Vim25Api.DatastoreHostMount[] dhmList = (Vim25Api.DatastoreHostMount[])_vsUtil.GetDynamicProperty(_vimMor, "host");
            foreach(Vim25Api.DatastoreHostMount dhm in dhmList) {
                Vim25Api.ManagedObjectReference hsMor = dhm.key;
                VsHostSystem hostSystem = (VsHostSystem)_vsUtil.CreateHostSystem(hsMor);
                if(dhm.mountInfo.mounted) {
                    _mountedHostList.Add(hostSystem);
                }
                else {
                    _unmountedHostList.Add(hostSystem);
                }
            }
            return true;
        }

        public override bool GetVirtualMachineList() {
            // Virtual machines are split by each wrapper's IsConnected property, so the split
            // depends on each VM wrapper's own state rather than on anything in the datastore's vm
            // property.
            _connectedVmList = new List<ZENRATEC.Util.VSphere.VsVirtualMachine>();
            _disconnectedVmList = new List<ZENRATEC.Util.VSphere.VsVirtualMachine>();
            Vim25Api.ManagedObjectReference[] vmMorList = (Vim25Api.ManagedObjectReference[])_vsUtil.GetDynamicProperty(_vimMor, "vm");
            foreach(Vim25Api.ManagedObjectReference vmMor in vmMorList) {
                VsVirtualMachine virtualMachine = (VsVirtualMachine)_vsUtil.CreateVirtualMachine(vmMor);
                if(virtualMachine.IsConnected) {
                    _connectedVmList.Add(virtualMachine);
                }
                else {
                    _disconnectedVmList.Add(virtualMachine);
                }
            }
            return true;
        }

        /// <summary>
        /// Get VMFS datastore detail information
        /// </summary>
        /// <returns></returns>
        public override bool GetVmfsDatastoreInfo() {
            // Only a VMFS datastore yields a VmfsDatastoreInfo. For NFS or any other kind, the
            // method returns false and leaves _VmfsDatastoreInfo as it was.
            Vim25Api.DatastoreInfo info = (Vim25Api.DatastoreInfo)_vsUtil.GetDynamicProperty(_vimMor, "info");
            if(!(info is Vim25Api.VmfsDatastoreInfo)) {
                return false;
            }
            _VmfsDatastoreInfo = (Vim25Api.VmfsDatastoreInfo)info;
            return true;
        }

        /// <summary>
        /// Get extents of VMFS datastore
        /// </summary>
        /// <returns></returns>
        public override bool GetExtents() {
            // The disk name list is reset before the type check, so a non-VMFS datastore ends up
            // with an empty list and a false result.
            _scsiDiskNames = new List<string>();
            Vim25Api.DatastoreInfo info = (Vim25Api.DatastoreInfo)_vsUtil.GetDynamicProperty(_vimMor, "info");
            if(!(info is Vim25Api.VmfsDatastoreInfo)) {
                return false;
            }
            // Each extent is one disk partition backing the VMFS volume. A volume with two extents
            // yields two names in extent order, and the name is repeated if both extents sit on
            // one disk.
            Vim25Api.HostScsiDiskPartition[] exts = ((Vim25Api.VmfsDatastoreInfo)info).vmfs.extent;
            foreach(Vim25Api.HostScsiDiskPartition ext in exts) {
                _scsiDiskNames.Add(ext.diskName);
            }
            return true;
        }

        /// <summary>
        /// Get nfs datastore information
        /// </summary>
        /// <returns></returns>
        public override bool GetNfsNas() {
            // As in GetExtents, the list is cleared first, so a datastore that is not NFS leaves
            // it empty.
            _remoteNasList = new List<VsRemoteNas>();
            Vim25Api.DatastoreInfo info = (Vim25Api.DatastoreInfo)_vsUtil.GetDynamicProperty(_vimMor, "info");
            if(!(info is Vim25Api.NasDatastoreInfo)) {
                return false;
            }
            Vim25Api.NasDatastoreInfo nasInfo = (Vim25Api.NasDatastoreInfo)info;
            // The list receives a single entry holding the NAS server host and the remote path
            // taken from the datastore info.
            VsRemoteNfs remoteNfs = new VsRemoteNfs();
            remoteNfs.RemoteHost = nasInfo.nas.remoteHost;
            remoteNfs.RemotePath = nasInfo.nas.remotePath;
            _remoteNasList.Add(remoteNfs);
            return true;
        }

        /// <summary>
        /// Get iSCSI LUN path
        /// </summary>
        /// <returns></returns>
        public override bool GetIscsiNas() {
            // _remoteNasList is also filled by GetNfsNas, so whichever of the two runs last
            // decides its contents. The method returns false with an empty list when the datastore
            // is not iSCSI or has no hosts in either list.
            _remoteNasList = new List<VsRemoteNas>();
            if(!IsIscsi) {
                return false;
            }
            if(this.MountedHostList.Count == 0 && this.UnmountedHostList.Count == 0) {
                return false;
            }
            // List from connected host. When added remote FC storage, combine the Naa from host. They are the same remote VMFS----------------------------
            foreach(ZENRATEC.Util.VSphere.VsHostSystem host in this.MountedHostList) {
                // Every pairing of host and extent disk name is queried. With two mounted hosts
                // and one disk name, the host method runs twice and each returned entry is
                // appended; nothing here removes an entry that is seen from both hosts.
                foreach(string scsiDiskName in this.ScsiDiskNames) {
                    List<VsRemoteVMFS> remoteVMFSList = host.GetRemoteIscsiByNaa(scsiDiskName);
                    if(remoteVMFSList != null) {
                        foreach(VsRemoteVMFS remoteVMFS in remoteVMFSList) {
                            _remoteNasList.Add(remoteVMFS);
                        }
                    }
                }
            }
            // List from disconnected host. Disconnected host also can provide remote VMFS information ----------------------------
            foreach(ZENRATEC.Util.VSphere.VsHostSystem host in this.UnmountedHostList) {
                // Like the mounted loop, this one skips a null list from
                // GetRemoteIscsiByNaa.
                foreach(string scsiDiskName in this.ScsiDiskNames) {
                    List<VsRemoteVMFS> remoteVMFSList = host.GetRemoteIscsiByNaa(scsiDiskName);
                    if(remoteVMFSList == null) {
                        continue;
                    }
                    foreach(VsRemoteVMFS remoteVMFS in remoteVMFSList) {
                        // Unlike the mounted loop, this loop also skips null entries inside a
                        // returned list.
                        if(remoteVMFS != null) {
                            _remoteNasList.Add(remoteVMFS);
                        }
                    }
                }
            }
            // An empty result counts as failure, for example when hosts exist but none of them
            // reports any of the disk names.
            if(_remoteNasList.Count == 0) {
                return false;
            }
            return true;
        }

        public override bool GetDatastoreBrowser() {
            // The browser reference is wrapped through the helper factory; with VsUtilV51v, that
            // factory returns the V51v VsHostDatastoreBrowser that the cast expects.
            Vim25Api.ManagedObjectReference dsbMor = (Vim25Api.ManagedObjectReference)_vsUtil.GetDynamicProperty(_vimMor, "browser");
            _datastoreBrowser = (VsHostDatastoreBrowser)_vsUtil.CreateDatastoreBrowser(dsbMor);
            return true;
        }

        /// <summary>
        /// Get datastore type and name
        /// </summary>
        /// <returns></returns>
        public override bool GetSummary() {
            // Fields are set only for NFS and VMFS. Any other summary type returns false before
            // they are touched.
            Vim25Api.DatastoreSummary summary = (Vim25Api.DatastoreSummary)_vsUtil.GetDynamicProperty(_vimMor, "summary");
            switch(summary.type) {
                case "NFS":
                    _type = VsUtil.DsType.NFS;
                    break;
                case "VMFS":
                    _type = VsUtil.DsType.VMFS;
                    break;
                default:
                    return false;
            }
            // The id comes from the summary URL, not from the reference value. A URL that does not
            // match the volumes pattern leaves _uid null.
            _uid = GetUidFromUrl(summary.url);
            _name = summary.name;
            _totalCapacity = summary.capacity;
            _freeCapacity = summary.freeSpace;
            return true;
        }

        /// <summary>
        /// The RE sinatx is dependented on ESX version that runs on ESX/ESXi and ESXi
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        protected virtual string GetUidFromUrl(string url) {
            MatchCollection match = Regex.Matches(url, @"^ds:///vmfs/volumes/(?<uid>.+)/$");
            // No match returns null instead of throwing, so GetSummary still returns true, with a
            // null id.
            if(match.Count == 0) {
                return null;
            }
            string uid = match[0].Groups["uid"].Value;
            return uid;
        }
    }
}
