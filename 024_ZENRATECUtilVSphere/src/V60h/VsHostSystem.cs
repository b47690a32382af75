/*
 * Overrides the inherited remote storage scan with one that reads the whole config.storageDevice
 * in a single fetch and looks only at the first path of each LUN. iSCSI paths take their initiator
 * name from the HBA whose key matches and their NAA from the SCSI disk carrying the LUN's id.
 * Fibre Channel paths have their world wide names formatted as colon-separated hex. Any exception
 * empties the list and returns false.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using AppUtil;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere.V60h {
    // http://pubs.vmware.com/Release_Notes/en/vsphere/60/vmw-vsphere-60-release-notes.html
    internal class VsHostSystem : V51h.VsHostSystem {
        public VsHostSystem(VsUtil vsUtil, Vim25Api.ManagedObjectReference vimMor) : base(vsUtil, vimMor) {
        }

        /// <summary>
        /// Get remote Fiber channel datastore information
        /// </summary>
        /// <returns></returns>
        public bool GetRemoteFcList() {
            return true;
        }

        /// <summary>
        /// Get remote VMFS datastore, support VMFS 3 and VMFS 5 only!!!
        /// </summary>
        /// <returns></returns>
        public override bool GetRemoteIscsiList() {
            _remoteVMFSList = new List<VsRemoteVMFS>();
            try {
                Vim25Api.HostStorageDeviceInfo storageDevice = (Vim25Api.HostStorageDeviceInfo)_vsUtil.GetDynamicProperty(_vimMor, "config.storageDevice");
                foreach(Vim25Api.HostMultipathInfoLogicalUnit lun in storageDevice.multipathInfo.lun) {
                    // Only lun.path[0] is inspected, so a LUN whose first path is not active is
                    // skipped even if a later path is active.
                    Vim25Api.HostMultipathInfoPath path = lun.path[0];
                    // Check multipath is active
                    if(path.state.Equals("active")) {
                        // The LUN id is kept to find the SCSI disk whose uuid equals it, and that
                        // disk's canonical name becomes the NAA.
                        string uuid = lun.id;
                        Vim25Api.HostTargetTransport transport = path.transport;
                        // Assume that one LUN can only map one target
                        if(transport is Vim25Api.HostInternetScsiTargetTransport) {
                            Vim25Api.HostInternetScsiTargetTransport iscsiTransport = (Vim25Api.HostInternetScsiTargetTransport)transport;
                            VsRemoteIscsi remoteDS = new VsRemoteIscsi();
                            remoteDS.Adapter = path.adapter;
                            remoteDS.TargetIQN = iscsiTransport.iScsiName;
                            // The greedy host group splits at the last colon. An address without a
                            // colon adds no entry for this LUN, and a non-numeric port throws into
                            // the catch below, which empties the whole list.
                            MatchCollection match = Regex.Matches(iscsiTransport.address[0], @"^(?<remoteHost>.+):(?<remotePort>.+)$");
                            if(match.Count != 0) {
                                remoteDS.RemoteHost = match[0].Groups["remoteHost"].Value;
                                remoteDS.RemotePort = int.Parse(match[0].Groups["remotePort"].Value);
                                foreach(Vim25Api.HostHostBusAdapter hba in storageDevice.hostBusAdapter) {
                                    if(hba is Vim25Api.HostInternetScsiHba) {
                                        Vim25Api.HostInternetScsiHba iscsiHba = (Vim25Api.HostInternetScsiHba)hba;
                                        // The initiator IQN is taken from the iSCSI HBA whose key
                                        // equals the path's adapter; with no match, it stays
                                        // unset.
                                        if(iscsiHba.key == remoteDS.Adapter) {
                                            remoteDS.InitiatorIQN = iscsiHba.iScsiName;
                                        }
                                    }
                                }
                                foreach(Vim25Api.ScsiLun scsiLun in storageDevice.scsiLun) {
                                    if(scsiLun is Vim25Api.HostScsiDisk) {
                                        Vim25Api.HostScsiDisk scsiDisk = (Vim25Api.HostScsiDisk)scsiLun;
                                        // If several disks share the uuid, the last one wins. With
                                        // none, Naa stays unset, but the entry is still added.
                                        if(scsiDisk.uuid == uuid) {
                                            remoteDS.Naa = scsiDisk.canonicalName;
                                        }
                                    }
                                }
                                _remoteVMFSList.Add(remoteDS);
                            }
                        }
                        // FC
                        else if(transport is Vim25Api.HostFibreChannelTargetTransport) {
                            Vim25Api.HostFibreChannelTargetTransport fcTransport = (Vim25Api.HostFibreChannelTargetTransport)transport;
                            VsRemoteFc remoteDS = new VsRemoteFc();
                            remoteDS.Adapter = path.adapter;
                            // Fibre Channel has no target IQN, so the field is set to an empty
                            // string rather than left null.
                            remoteDS.TargetIQN = "";
                            foreach(Vim25Api.ScsiLun scsiLun in storageDevice.scsiLun) {
                                if(scsiLun is Vim25Api.HostScsiDisk) {
                                    Vim25Api.HostScsiDisk scsiDisk = (Vim25Api.HostScsiDisk)scsiLun;
                                    if(scsiDisk.uuid == uuid) {
                                        remoteDS.Naa = scsiDisk.canonicalName;
                                    }
                                }
                            }
                            // Get the remote storage wwn
                            string wwnn = string.Format("{0:X}", fcTransport.nodeWorldWideName);
                            string wwpn = string.Format("{0:X}", fcTransport.portWorldWideName);
                            StringBuilder wwnnBuilder = new StringBuilder();
                            StringBuilder wwpnBuilder = new StringBuilder();
                            for(int i = 0; i < wwnn.Length; i++) {
                                if(i % 2 == 0 && i > 1) {
                                    wwnnBuilder.Append(':');
                                    wwnnBuilder.Append(wwnn[i]);
                                }
                                else {
                                    wwnnBuilder.Append(wwnn[i]);
                                }
                            }
                            remoteDS.wwnn = wwnnBuilder.ToString();
                            // The port name gets the same pairing as the node name above.
                            for(int i = 0; i < wwpn.Length; i++) {
                                if(i % 2 == 0 && i > 1) {
                                    wwpnBuilder.Append(':');
                                    wwpnBuilder.Append(wwpn[i]);
                                }
                                else {
                                    wwpnBuilder.Append(wwpn[i]);
                                }
                            }
                            remoteDS.wwpn = wwpnBuilder.ToString();
                            _remoteVMFSList.Add(remoteDS);
                        }
                    }
                }
                return true;
            }
            catch(Exception) {
                // The list is replaced rather than trimmed, so a scan that failed partway returns
                // an empty list and never a partial one.
                _remoteVMFSList = new List<VsRemoteVMFS>();
                return false;
            }
        }

    }
}
