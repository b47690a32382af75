/*
 * Reads storage, network and version details of one host into fields of the shared VsHostSystem
 * base, with each Get method fetching one property path through the helper. GetRemoteIscsiList
 * walks the multipath paths of every LUN and keeps each iSCSI path whose name parses into
 * initiator, target and NAA. It fills the remote address from the live transport, or, for a dead
 * or unknown path, from the HBA's configured static targets found through GetIscsiHba.
 * CreateIscsiDatastore passes DsSystemMor and a device path from GetDevicePathForCreateVmfs to the
 * server to create a VMFS volume.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V51v {
    internal class VsHostSystem : ZENRATEC.Util.VSphere.VsHostSystem {
        public VsHostSystem(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor) : base(vsUtil, vimMor) {
        }

        public override bool GetDatastoreSystem() {
            _dsSystemMor = _vsUtil.GetMorProperty(_vimMor, "configManager.datastoreSystem");
            return true;
        }

        public override bool GetStorageSystem() {
            _storageSystemMor = _vsUtil.GetMorProperty(_vimMor, "configManager.storageSystem");
            return true;
        }

        /// <summary>
        /// Provides remote iSCSI path ONLY. FC path is implemented in next version
        /// </summary>
        /// <returns></returns>
        public override bool GetRemoteIscsiList() {
            // The list is rebuilt on each call. A path that is not iSCSI, or whose name does not
            // match the pattern, adds nothing.
            _remoteVMFSList = new List<VsRemoteVMFS>();
            Vim25Api.HostMultipathInfo hostMultipathInfo = (Vim25Api.HostMultipathInfo)_vsUtil.GetDynamicProperty(_vimMor, "config.storageDevice.multipathInfo");
            Vim25Api.HostMultipathInfoLogicalUnit[] luns = hostMultipathInfo.lun;
            foreach(Vim25Api.HostMultipathInfoLogicalUnit lun in luns) {
                Vim25Api.HostMultipathInfoPath[] paths = lun.path;
                foreach(Vim25Api.HostMultipathInfoPath path in paths) {
                    Vim25Api.HostTargetTransport transport = path.transport;
                    // Path name Format.: "initiatorIQN,targetIQN,LUN,Adapter-NAA"
                    if(transport is Vim25Api.HostInternetScsiTargetTransport) {
                        // Example: the name iqn.x:host-A1,iqn.y:tgt,0,vmhba33-naa.1234 gives
                        // initiatorIQN iqn.x:host-A1, targetIQN iqn.y:tgt and naa naa.1234. The
                        // naa is whatever follows the last hyphen in the whole name.
                        MatchCollection match = Regex.Matches(path.name, @"^(?<initiatorIQN>.+),(?<targetIQN>.+),.+,.+-(?<naa>.+)$");
                        if(match.Count != 0) {
                            VsRemoteIscsi remoteDS = new VsRemoteIscsi();
                            // The adapter is varied when initiator adapter changed, and is subtracted to ensure the same string format, ex.: iqn.1988-11.com.zenratec:N4-VMwareiSCSIHwIniA64 --> iqn.1988-11.com.zenratec:N4-VMwareiSCSIHwIni
                            // Assume that adapter name will not be the string that can provide startIndex. Assume that the tail name is adapter name
                            string adapter = match[0].Groups["initiatorIQN"].Value;
                            // Everything from the last hyphen on is cut off, so iqn.x:host-A1
                            // becomes iqn.x:host. The name must contain a hyphen, because
                            // LastIndexOf returns -1 otherwise and Substring then throws.
                            remoteDS.InitiatorIQN = adapter.Substring(0, adapter.LastIndexOf("-"));
                            remoteDS.TargetIQN = match[0].Groups["targetIQN"].Value;
                            remoteDS.Naa = match[0].Groups["naa"].Value;
                            // For a path in state dead or unknown, host and port come from the
                            // static target on the initiator's HBA whose iSCSI name equals the
                            // target IQN. If no static target matches, RemoteHost and RemotePort
                            // keep their defaults, but the entry is still added.
                            if(path.state == "dead" || path.state == "unknown") {
                                Vim25Api.HostInternetScsiHbaStaticTarget[] targetList = GetIscsiHba(remoteDS.InitiatorIQN).configuredStaticTarget;
                                foreach(Vim25Api.HostInternetScsiHbaStaticTarget target in targetList) {
                                    // If several static targets share the name, the last one wins.
                                    if(target.iScsiName == remoteDS.TargetIQN) {
                                        remoteDS.RemoteHost = target.address;
                                        remoteDS.RemotePort = target.port;
                                    }
                                }
                            }
                            else {
                                // Adapter is recorded only on this live-path branch; dead or
                                // unknown paths leave it unset.
                                Vim25Api.HostInternetScsiTargetTransport iscsiTransport = (Vim25Api.HostInternetScsiTargetTransport)transport;
                                remoteDS.Adapter = path.adapter;
                                match = Regex.Matches(iscsiTransport.address[0], @"^(?<remoteHost>.+):(?<remotePort>.+)$");
                                if(match.Count == 0) {
                                    continue;
                                }
                                remoteDS.RemoteHost = match[0].Groups["remoteHost"].Value;
                                remoteDS.RemotePort = int.Parse(match[0].Groups["remotePort"].Value);
                            }
                            _remoteVMFSList.Add(remoteDS);
                        }
                    }
                }
            }
            return true;
        }

        public override bool GetHostFibreChannelHbaList() {
            _FcHbaList = new List<Vim25Api.HostFibreChannelHba>();
            // Keeps only the Fibre Channel adapters from the full HBA list, in the host's adapter
            // order.
            Vim25Api.HostHostBusAdapter[] hbaList = (Vim25Api.HostHostBusAdapter[])_vsUtil.GetDynamicProperty(_vimMor, "config.storageDevice.hostBusAdapter");
            foreach(Vim25Api.HostHostBusAdapter hba in hbaList) {
                if(hba is Vim25Api.HostFibreChannelHba) {
                    _FcHbaList.Add(hba as Vim25Api.HostFibreChannelHba);
                }
            }
            return true;
        }

        public override bool GetHostInternetScsiHbaList() {
            _iscsiHbaList = new List<Vim25Api.HostInternetScsiHba>();
            // Reads the same property as GetHostFibreChannelHbaList but keeps the iSCSI adapters
            // instead. Each of the two methods makes its own property fetch.
            Vim25Api.HostHostBusAdapter[] hhbah = (Vim25Api.HostHostBusAdapter[])_vsUtil.GetDynamicProperty(_vimMor, "config.storageDevice.hostBusAdapter");
            foreach(Vim25Api.HostHostBusAdapter hba in hhbah) {
                if(hba is Vim25Api.HostInternetScsiHba) {
                    _iscsiHbaList.Add(hba as Vim25Api.HostInternetScsiHba);
                }
            }
            return true;
        }

        public override bool GetRuntime() {
            _runtime = (Vim25Api.HostRuntimeInfo)_vsUtil.GetDynamicProperty(_vimMor, "runtime");
            return true;
        }

        public override bool GetIpList() {
            _ipList = new List<string>();
            // The network info belongs to the host's network system, so that system's reference is
            // looked up first and then queried.
            Vim25Api.ManagedObjectReference nsMor = _vsUtil.GetMorProperty(_vimMor, "configManager.networkSystem");
            Vim25Api.HostNetworkInfo hostNetworkInfo = (Vim25Api.HostNetworkInfo)_vsUtil.GetDynamicProperty(nsMor, "networkInfo");
            // VMWare divides ESXi network into console and kernel network
            List<Vim25Api.HostVirtualNic> vnics = new List<Vim25Api.HostVirtualNic>();
            // Console NICs come first in the list, then kernel NICs. Either array may be null and
            // is then skipped, so a host with no console NICs yields only kernel addresses.
            if(hostNetworkInfo.consoleVnic != null) {
                vnics.AddRange(hostNetworkInfo.consoleVnic);
            }
            if(hostNetworkInfo.vnic != null) {
                vnics.AddRange(hostNetworkInfo.vnic);
            }
            foreach(Vim25Api.HostVirtualNic vnic in vnics) {
                // One address is added per virtual NIC, and duplicates are kept.
                _ipList.Add(vnic.spec.ip.ipAddress);
            }
            return true;
        }

        public override bool GetVersion() {
            _version = (string)_vsUtil.GetDynamicProperty(_vimMor, "summary.config.product.version");
            return true;
        }

        /// <summary>
        /// Create iSCSI LUN
        /// </summary>
        /// <param name="dsName"></param>
        /// <param name="targetIqn"></param>
        /// <returns></returns>
        public override Vim25Api.ManagedObjectReference CreateIscsiDatastore(string dsName, string targetIqn) {
            try {
                int stripCapacity = 5;  // Assume that VMFS overhead is 5 percent
                // The query returns possible layouts for the device. The first option's spec is
                // taken as it is, and only its volume name is changed before creation.
                Vim25Api.VmfsDatastoreCreateSpec VmfsDsCreateSpec = (Vim25Api.VmfsDatastoreCreateSpec)_vsUtil.VimSvc.QueryVmfsDatastoreCreateOptions(this.DsSystemMor, GetDevicePathForCreateVmfs(targetIqn), stripCapacity, true)[0].spec; ;
                VmfsDsCreateSpec.vmfs.volumeName = dsName;
                // The new datastore's reference is returned. An exception from the query, the
                // cast, the index 0 lookup or the create call yields null instead.
                return _vsUtil.VimSvc.CreateVmfsDatastore(this.DsSystemMor, VmfsDsCreateSpec);
            }
            catch(Exception e) {
                e.ToString();
                return null;
            }
        }
    }
}
