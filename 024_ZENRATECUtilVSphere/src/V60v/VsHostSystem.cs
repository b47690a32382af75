/*
 * Lists a host's remote block-storage paths for vCenter sessions at 6.0 to 7.0, replacing the
 * inherited lookup. One read of the host's storage-device configuration supplies everything. Its
 * multipath LUN table is walked for active paths. Each active path is turned into an iSCSI or
 * Fibre Channel entry in the inherited _remoteVMFSList. The entry is filled in by
 * cross-referencing that configuration's host bus adapters and SCSI disks.
 */
using AppUtil;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Vim25Api;


namespace ZENRATEC.Util.VSphere.V60v
{
    internal class VsHostSystem : V51v.VsHostSystem
    {
        public VsHostSystem(VsUtil vsUtil, ManagedObjectReference vimMor)
            : base(vsUtil, vimMor)
        {
        }

        /// <summary>
        /// Rebuilds _remoteVMFSList from scratch on every call. It returns true when the walk
        /// finishes and false after any exception. In the false case the list is left empty, not
        /// partially filled.
        /// </summary>
        public override bool GetRemoteIscsiList()
        {
            // The list is replaced before the fetch, so callers never see entries from an earlier
            // call.
            _remoteVMFSList = new List<VsRemoteVMFS>();
            try
            {
                // A single property read is reused for the LUN, adapter and disk lookups below, so
                // they all describe the same snapshot of the host configuration.
                HostStorageDeviceInfo info = (HostStorageDeviceInfo)_vsUtil.GetDynamicProperty(_vimMor, "config.storageDevice");
                foreach (HostMultipathInfoLogicalUnit lun in info.multipathInfo.lun)
                {
                    foreach (HostMultipathInfoPath path in lun.path)
                    {
                        // Only active paths produce entries. A LUN with two active paths therefore
                        // adds two entries, one per adapter.
                        if (path.state.Equals("active"))
                        {
                            String naaID = lun.id;
                            HostTargetTransport endPoint = path.transport;
                            // Transports other than iSCSI and Fibre Channel are skipped without an
                            // entry.
                            if (endPoint is HostInternetScsiTargetTransport)
                            {
                                HostInternetScsiTargetTransport iscsiEndPoint = (HostInternetScsiTargetTransport)endPoint;
                                VsRemoteIscsi remote = new VsRemoteIscsi();
                                remote.Adapter = path.adapter;
                                remote.TargetIQN = iscsiEndPoint.iScsiName;
                                // Only the first target address is parsed. The first group is
                                // greedy, so the split falls on the last colon: "array-a:3260"
                                // gives host "array-a" and port 3260. A port that is not an
                                // integer makes Int32.Parse throw, which empties the list and
                                // returns false.
                                MatchCollection matches = Regex.Matches(iscsiEndPoint.address[0], @"^(?<remoteHost>.+):(?<remotePort>.+)$");
                                // An address with no colon cannot match, so this path is dropped
                                // and the walk moves to the next one.
                                if (matches.Count == 0)
                                { continue; }
                                remote.RemoteHost = matches[0].Groups["remoteHost"].Value;
                                remote.RemotePort = Int32.Parse(matches[0].Groups["remotePort"].Value);
                                // The initiator name comes from the iSCSI adapter whose key equals
                                // the path's adapter. If nothing matches, InitiatorIQN stays
                                // unset.
                                foreach (HostHostBusAdapter adapter in info.hostBusAdapter)
                                {
                                    if (adapter is HostInternetScsiHba)
                                    {
                                        HostInternetScsiHba hba = (HostInternetScsiHba)adapter;
                                        if (hba.key == remote.Adapter)
                                        {
                                            remote.InitiatorIQN = hba.iScsiName;
                                        }
                                    }
                                }
                                // The device name is taken from the disk whose uuid equals the LUN
                                // id. When several match, the last one wins.
                                foreach (ScsiLun lun2 in info.scsiLun)
                                {
                                    if (lun2 is HostScsiDisk)
                                    {
                                        HostScsiDisk disk = (HostScsiDisk)lun2;
                                        if (disk.uuid == naaID)
                                        {
                                            remote.Naa = disk.canonicalName;
                                        }
                                    }
                                }
                                _remoteVMFSList.Add(remote);
                            }
                            else if (endPoint is HostFibreChannelTargetTransport)
                            {
                                // Fibre Channel entries have no target IQN. They get an empty
                                // string, plus the node and port world wide names formatted below.
                                HostFibreChannelTargetTransport fcEndPoint = (HostFibreChannelTargetTransport)endPoint;
                                VsRemoteFc remote = new VsRemoteFc();
                                remote.Adapter = path.adapter;
                                remote.TargetIQN = "";

                                foreach (ScsiLun lun2 in info.scsiLun)
                                {
                                    if (lun2 is HostScsiDisk)
                                    {
                                        HostScsiDisk disk = (HostScsiDisk)lun2;
                                        if (disk.uuid == naaID)
                                        {
                                            remote.Naa = disk.canonicalName;
                                        }
                                    }
                                }

                                // The names are rendered as uppercase hex with no fixed width,
                                // then regrouped into colon-separated pairs by the loops below.
                                String wwnnTemp = String.Format("{0:X}", fcEndPoint.nodeWorldWideName);
                                String wwpnTemp = String.Format("{0:X}", fcEndPoint.portWorldWideName);
                                StringBuilder wwnnTarget = new StringBuilder();
                                StringBuilder wwpnTarget = new StringBuilder();

                                // A colon is written before every even index from 2 on, so
                                // "1234ABCD" becomes "12:34:AB:CD".
                                for (int i = 0; i < wwnnTemp.Length; i++)
                                {
                                    if (i % 2 == 0 && i > 1)
                                    {
                                        wwnnTarget.Append(':');
                                        wwnnTarget.Append(wwnnTemp[i]);
                                    }
                                    else
                                    {
                                        wwnnTarget.Append(wwnnTemp[i]);
                                    }
                                }
                                remote.wwnn = wwnnTarget.ToString();

                                // Same pairing as the node name, applied to the port name.
                                for (int i = 0; i < wwpnTemp.Length; i++)
                                {
                                    if (i % 2 == 0 && i > 1)
                                    {
                                        wwpnTarget.Append(':');
                                        wwpnTarget.Append(wwpnTemp[i]);
                                    }
                                    else
                                    {
                                        wwpnTarget.Append(wwpnTemp[i]);
                                    }
                                }
                                remote.wwpn = wwpnTarget.ToString();

                                _remoteVMFSList.Add(remote);
                            }

                        }
                    }
                }
                // Reached only when every LUN and path was processed without an exception.
                return true;
            }
            catch (Exception)
            {
                // Any failure, such as a missing multipath table or an unparsable port, discards
                // the entries gathered so far.
                _remoteVMFSList = new List<VsRemoteVMFS>();
            }
            return false;
        }
    }
}
