/*
 * Wraps an ESX host and drives its storage setup: iSCSI and Fibre Channel adapters, static iSCSI
 * targets, VMFS mounts, NFS datastore creation and adapter rescans. Host facts such as version,
 * IPs, runtime state, adapter lists and the datastore-system and storage-system references are
 * cached in fields. Abstract Get* methods fill these fields on first read. Datastore creation and
 * removal go through DsSystemMor, while rescans, mounts and target changes go through
 * StorageSystemMor. Remote iSCSI entries are looked up by device NAA name, and the initiator IQN
 * of each entry selects the adapter to act on.
 */
using System;
using System.Collections.Generic;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere
{
	public abstract class VsHostSystem : VsObject
	{
		protected static readonly ILog _log = LogManager.GetLogger(typeof(VsHostSystem));

		protected List<VsRemoteVMFS> _remoteVMFSList;
		protected HostRuntimeInfo _runtime;
		protected List<string> _ipList;
		protected List<HostInternetScsiHba> _iscsiHbaList;
		protected List<HostFibreChannelHba> _FcHbaList;
		protected ManagedObjectReference _dsSystemMor;
		protected ManagedObjectReference _storageSystemMor;
		protected string _version;
        protected HostStorageDeviceInfo _hStorageDeviceInfo;


		protected VsHostSystem(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
		{

		}

		public abstract ManagedObjectReference CreateIscsiDatastore(string dsName, string targetIqn);

		public abstract bool GetVersion();
		public abstract bool GetIpList();
		public abstract bool GetDatastoreSystem();
		public abstract bool GetStorageSystem();
		public abstract bool GetRemoteIscsiList();
		public abstract bool GetHostFibreChannelHbaList();
		public abstract bool GetHostInternetScsiHbaList();
		public abstract bool GetRuntime();

		public string Version
		{
			get
			{
				if (_version == null)
				{
					GetVersion();
				}
				return _version;
			}
		}

		public List<string> IpList
		{
			get
			{
				if (_ipList == null)
				{
					GetIpList();
				}
				return _ipList;
			}
		}

		protected ManagedObjectReference DsSystemMor
		{
			get
			{
				if (_dsSystemMor == null)
				{
					GetDatastoreSystem();
				}
				return _dsSystemMor;
			}
		}

		protected ManagedObjectReference StorageSystemMor
		{
			get
			{
				if (_storageSystemMor == null)
				{
					GetStorageSystem();
				}
				return _storageSystemMor;
			}
		}
		
		/// <summary>
		/// Loads the remote VMFS list once, then returns the entries whose Naa equals the given
		/// name; an unknown name gives an empty list.
		/// </summary>
		public List<VsRemoteVMFS> GetRemoteIscsiByNaa(string naa)
		{
            if (_remoteVMFSList == null)
			{
                GetRemoteIscsiList();
			}
			List<VsRemoteVMFS> list = new List<VsRemoteVMFS>();
            foreach (var remoteVMfs in _remoteVMFSList)
			{
                if (remoteVMfs.Naa == naa)
				{
					list.Add(remoteVMfs);
				}
			}
			return list;
		}

        /// <summary>
        /// Prefers an online software iSCSI adapter and falls back to the first online hardware
        /// one; the result is null when neither exists.
        /// </summary>
        public HostInternetScsiHba FirstIscsiHba
        {
            get
            {
                var swi = FirstSwIscsiHba;
                if (swi != null)
                {
                    return swi;
                }
                return FirstHwIscsiHba;
            }
        }

		public HostInternetScsiHba  FirstSwIscsiHba
		{
			get
			{
                // Returns null at once when software iSCSI is disabled in the cached storage
                // device info; otherwise the software adapter is recognised by its model string
                // and must be online.
                if (GetHostStorageDeviceInfo().softwareInternetScsiEnabled == false)
					return null;
                foreach (var scsiHba in IscsiHbaList)
				{
					if (scsiHba.model != "iSCSI Software Adapter")
						continue;
					if (scsiHba.status != "online")
						continue;
					return scsiHba;
				}
				return null;
			}
		}

		public HostInternetScsiHba FirstHwIscsiHba
		{
			get
			{
				foreach (var scsiHba in IscsiHbaList)
				{
					// Every adapter whose model is not the software one counts as hardware.
					if (scsiHba.model == "iSCSI Software Adapter")
						continue;
                    if (scsiHba.status != "online")
						continue;
					return scsiHba;
				}
				return null;
			}
		}

		public List<HostFibreChannelHba> FcHbaList
		{
			get
			{
				if (_FcHbaList == null)
				{
					GetHostFibreChannelHbaList();
				}
				return _FcHbaList;
			}
		}

		public List<HostInternetScsiHba> IscsiHbaList
		{
			get
			{
				if (_iscsiHbaList == null)
				{
					GetHostInternetScsiHbaList();
				}
				return _iscsiHbaList;
			}
		}

		public HostInternetScsiHba GetIscsiHba(string initiatorIQN)
		{
            // Picks the first adapter whose iSCSI name is a prefix of the initiator IQN, e.g.
            // adapter name "iqn.x" matches initiator "iqn.x:1"; null when none matches.
            return IscsiHbaList.Find(iHba => initiatorIQN.StartsWith(iHba.iScsiName));
		}

		public HostStorageDeviceInfo GetHostStorageDeviceInfo()
		{
            if (_hStorageDeviceInfo == null)
            {
                // The storage device info is read once through the "config.storageDevice" property
                // and reused, so later changes on the host are not seen by this object.
                _hStorageDeviceInfo = (HostStorageDeviceInfo)_vsUtil.GetDynamicProperty(_vimMor, "config.storageDevice");
            }
            return _hStorageDeviceInfo;
		}

        public bool hasUnboundHBA
        {
            get
            {
                foreach (var iscsiHba in IscsiHbaList)
                {
                    // True when any iSCSI adapter reports the status "unbound".
                    if (iscsiHba.status == "unbound")
                    {
                        return true;
                    }
                }
                return false;
            }
        }

		public bool isConnected
		{
			get
			{
				if (_runtime == null)
				{
					GetRuntime();
				}
				// Both runtime checks share one cached runtime snapshot fetched through
				// GetRuntime.
				return _runtime.connectionState == HostSystemConnectionState.connected;
			}
		}

		public bool IsPowerOn
		{
			get
			{
				if (_runtime == null)
				{
					GetRuntime();
				}
				return _runtime.powerState == HostSystemPowerState.poweredOn;
			}
		}

		public ManagedObjectReference CreateNfsDatastore(string dsName, string remoteHost, string remotePath)
        {
			// Builds a read-write NAS volume spec whose local path is the datastore name; any
			// exception, including one from the DsSystemMor lookup, is caught and reported as
			// null.
			try
			{
				HostNasVolumeSpec spec = new HostNasVolumeSpec();
                spec.remoteHost = remoteHost;
                spec.remotePath = remotePath;
				spec.localPath = dsName;
				spec.accessMode = HostMountMode.readWrite.ToString();
				return _vsUtil.VimSvc.CreateNasDatastore(DsSystemMor, spec);
			}
			catch
			{
				return null;
			}
		}

		public string GetDevicePathForCreateVmfs(string targetIqn)
		{
            // Reloads the remote VMFS list unconditionally, then maps the target IQN to its NAA
            // name, using the first entry with that IQN.
            GetRemoteIscsiList();

			var naa = _remoteVMFSList.Find(x => x.TargetIQN == targetIqn).Naa;
			// Scans the disks the datastore system offers for VMFS and returns the device path of
			// the one whose canonical name equals the NAA; null when that disk is not offered.
			foreach (HostScsiDisk hba in _vsUtil.VimSvc.QueryAvailableDisksForVmfs(DsSystemMor, null))
			{
				if (hba.canonicalName == naa)
				{
					return hba.devicePath;
				}
			}
			return null;
		}

		public void RemoveDatastore(VsDatastore ds)
		{
			_vsUtil.VimSvc.RemoveDatastore(DsSystemMor, ds.VimMor);
		}

		public void RescanVmfs()
		{
			_vsUtil.VimSvc.RescanVmfs(StorageSystemMor);
		}

		public void MountVmfsVolume(VsDatastore ds)
		{
			_vsUtil.VimSvc.MountVmfsVolume(StorageSystemMor, ds.UID);
		}

		public void UnmountVmfsVolume(VsDatastore ds)
		{
			_vsUtil.VimSvc.UnmountVmfsVolume(StorageSystemMor, ds.UID);
        }

        /// <summary>
        /// For every extent NAA of the datastore, rescans the adapter that owns each matching
        /// remote iSCSI entry; one adapter may be rescanned several times.
        /// </summary>
        public void RescanIscsiHba(VsDatastore ds)
        {

            foreach (var naa in ds.ScsiDiskNames)
            {
                foreach (VsRemoteIscsi remoteIscsi in GetRemoteIscsiByNaa(naa))
                {
                    var iscsiHba = GetIscsiHba(remoteIscsi.InitiatorIQN);
                    RescanHba(iscsiHba.device);
                }
            }
        }

		public void RescanFirstIscsiHba()
		{
			var firstHba = FirstIscsiHba;
			// Uses FirstIscsiHba, so a software adapter is rescanned in preference to a hardware
			// one.
			RescanHba(firstHba.device);
		}

		public void RescanHba(string hbaDevice)
		{
			_vsUtil.VimSvc.RescanHba(StorageSystemMor, hbaDevice);
		}

        /// <summary>
        /// Adds a static target for every remote iSCSI entry behind the datastore's extents, using
        /// the entry's own host, port, target IQN and initiator IQN.
        /// </summary>
        public void AddInternetScsiStaticTargets(VsDatastore ds)
        {
            foreach (var naa in ds.ScsiDiskNames)
            {
                foreach (VsRemoteIscsi remoteIscsi in GetRemoteIscsiByNaa(naa))
                {
                    AddInternetScsiStaticTargets(remoteIscsi.RemoteHost, remoteIscsi.RemotePort, remoteIscsi.TargetIQN, remoteIscsi.InitiatorIQN);
                }
            }
        }


		public void AddInternetScsiStaticTargets(string remoteHost, int port, string targetIqn, string initiatorIqn)
		{
            // The adapter is chosen by initiator IQN prefix, and each call sends a single target.
            var iscsiHba = GetIscsiHba(initiatorIqn);
            var staticTarget = new HostInternetScsiHbaStaticTarget();
            staticTarget.address = remoteHost;
			staticTarget.port = port;
			staticTarget.iScsiName = targetIqn;
			var staticTargetArr = new HostInternetScsiHbaStaticTarget[] { staticTarget };
			_vsUtil.VimSvc.AddInternetScsiStaticTargets(StorageSystemMor, iscsiHba.device, staticTargetArr);
		}

		public void RemoveInternetScsiStaticTargets(HostInternetScsiHba hba, string targetIp, string targetIqn)
		{
			// Any null argument makes this a no-op; the target is given by address and IQN only,
			// with no port.
			if (hba == null || targetIp == null || targetIqn == null)
			{
				return;
			}
			HostInternetScsiHbaStaticTarget target = new HostInternetScsiHbaStaticTarget();
            target.address = targetIp;
            target.iScsiName = targetIqn;
            HostInternetScsiHbaStaticTarget[] targetArray = new HostInternetScsiHbaStaticTarget[] { target };
            _vsUtil.VimSvc.RemoveInternetScsiStaticTargets(StorageSystemMor, hba.device, targetArray);
		}

        public void RemoveInternetScsiStaticTargets(VsDatastore ds)
        {
            // Holds the VsUtil lock while it builds fresh datastore and host objects, so their
            // lists are fetched anew instead of read from caches on ds or on this instance; the
            // removal still goes through this object's StorageSystemMor.
            lock (_vsUtil) {
                var reFreshDs = _vsUtil.CreateDatastore(ds.VimMor);
                var refreshHs = _vsUtil.CreateHostSystem(VimMor);
                foreach (var naa in reFreshDs.ScsiDiskNames)
                {
                    // Targets are grouped by adapter device, so each adapter gets one remove call
                    // per NAA; only targets already in that adapter's configured list are
                    // included.
                    var removeTargetsByAdapter = new Dictionary<string, List<HostInternetScsiHbaStaticTarget>>();
                    HostInternetScsiHba iscsiHba = null;
                    foreach (VsRemoteIscsi remoteIscsi in refreshHs.GetRemoteIscsiByNaa(naa))
                    {
                        iscsiHba = refreshHs.GetIscsiHba(remoteIscsi.InitiatorIQN);
                        var removeTarget = new HostInternetScsiHbaStaticTarget();
                        removeTarget.address = remoteIscsi.RemoteHost;
                        removeTarget.iScsiName = remoteIscsi.TargetIQN;
                        if (IsExistedInHbaConfiguredStaticTarget(iscsiHba, removeTarget))
                        {
                            if (!removeTargetsByAdapter.ContainsKey(iscsiHba.device))
                            {
                                removeTargetsByAdapter[iscsiHba.device] = new List<HostInternetScsiHbaStaticTarget>();
                            }
                            removeTargetsByAdapter[iscsiHba.device].Add(removeTarget);
                        }
                    }
                    foreach (var entry in removeTargetsByAdapter)
                    {
                        // Each adapter gets only the targets that were found on it.
                        _vsUtil.VimSvc.RemoveInternetScsiStaticTargets(StorageSystemMor, entry.Key, entry.Value.ToArray());
                    }
                }
            }
        }

        public bool IsExistedInHbaConfiguredStaticTarget(HostInternetScsiHba iscsHba, HostInternetScsiHbaStaticTarget checkedTarget)
        {
            // A target counts as present when both its IQN and its address equal those of a
            // configured static target; the port is not compared.
            foreach (var ConfiguredTarget in iscsHba.configuredStaticTarget)
            {
                if (ConfiguredTarget.iScsiName == checkedTarget.iScsiName &&
                    ConfiguredTarget.address == checkedTarget.address)
                {
                    return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return Name;
        }
	}
}
