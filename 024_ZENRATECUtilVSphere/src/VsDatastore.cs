/*
 * Wraps a vSphere datastore and exposes its type, capacities, UID, extents, mount hosts, connected
 * VMs and remote NFS or iSCSI sources as lazily filled properties. Each property checks its
 * backing field against a sentinel (null, -1 or DsType.Unknow); while the field is unset, the
 * property calls one of the abstract Get* methods, which a subclass implements to fill the fields.
 * Derived queries such as IsMounted, IsIscsi, RemoteNasHost and the mount checks build on these
 * cached lists. Once filled, they keep the cached state for the life of this object.
 */
using System;
using System.Collections.Generic;
using log4net;
using Vim25Api;

namespace ZENRATEC.Util.VSphere
{
	public abstract class VsDatastore : VsObject
	{
		protected static readonly ILog _log = LogManager.GetLogger(typeof(VsDatastore));

		/// <summary>
		/// Sentinel start values: Unknow, null and -1 mark a field as not yet fetched, so the
		/// matching getter calls GetSummary; if the subclass leaves a field at its sentinel, every
		/// later read calls GetSummary again.
		/// </summary>
		protected VsUtil.DsType _type = VsUtil.DsType.Unknow;
		protected string _uid = null;
		protected decimal _totalCapacity = -1;
		protected decimal _freeCapacity = -1;
		protected VmfsDatastoreInfo _VmfsDatastoreInfo;

		protected List<string> _scsiDiskNames = null;
		protected List<VsHostSystem> _mountedHostList;
		protected List<VsHostSystem> _unmountedHostList;
		protected List<VsRemoteNas> _remoteNasList;
		protected List<VsVirtualMachine> _connectedVmList;
		protected List<VsVirtualMachine> _disconnectedVmList;
		protected VsHostDatastoreBrowser _datastoreBrowser;

		public bool isFC;
		// return: success

		public abstract bool GetDatastoreBrowser();
		public abstract bool GetHostMountList();
		public abstract bool GetVirtualMachineList();
		public abstract bool GetSummary();
		public abstract bool GetVmfsDatastoreInfo();
		public abstract bool GetExtents();
		public abstract bool GetNfsNas();
		public abstract bool GetIscsiNas();

		public string nfsPath;

		protected VsDatastore(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
		{

		}

		public bool Equals(string uid)
		{
			return UID == uid;
		}

		public VsHostDatastoreBrowser Browser
		{
			get
			{
				if (_datastoreBrowser == null)
				{
					GetDatastoreBrowser();
				}
				return _datastoreBrowser;
			}
		}

		public VsUtil.DsType Type
		{
			get
			{
				if (_type == VsUtil.DsType.Unknow)
				{ 
					GetSummary();
				}
				return _type;
			}
		}

		public string UID
		{
			get
			{
				if (_uid == null)
				{
					GetSummary();
				}
				return _uid;
			}
		}

		public decimal TotalCapacity
		{
			get
			{
				if (_totalCapacity == -1)
				{
					GetSummary();
				}
				return _totalCapacity;
			}
		}

		public decimal FreeCapacity
		{
			get
			{
				if (_freeCapacity == -1)
				{
					GetSummary();
				}
				return _freeCapacity;
			}
		}

		public int VmfsMajorVersion
		{
			get
			{
				if (_VmfsDatastoreInfo == null)
				{
					GetVmfsDatastoreInfo();
				}
				// The VMFS info is fetched once through GetVmfsDatastoreInfo and reused for later
				// reads.
				return _VmfsDatastoreInfo.vmfs.majorVersion;
			}
		}

		public List<string> ScsiDiskNames
		{
			get
			{
				if (_scsiDiskNames == null)
				{
					GetExtents();
				}
				return _scsiDiskNames;
			}
		}

        public bool IsIscsi
        {
            get
            {
                // Only the first SCSI disk name is checked, because the loop returns on its first
                // element: a first name starting with "naa." gives true, and an empty list gives
                // false.
                foreach (var ad in ScsiDiskNames)
                {
                    return ad.StartsWith("naa.");
                }
                return false;
            }
        }

		public List<VsHostSystem> MountedHostList
		{
			get
			{
				if (_mountedHostList == null)
				{
					GetHostMountList();
				}
				return _mountedHostList;
			}
		}

		public List<VsHostSystem> UnmountedHostList
		{
			get
			{
				if (_unmountedHostList == null)
				{
					GetHostMountList();
				}
				return _unmountedHostList;
			}
		}

		public bool IsMounted
		{
			get
			{
				// The first read triggers GetHostMountList; the result is true as soon as one host
				// mounts the datastore.
				return MountedHostList.Count > 0;
			}
		}

		/// <summary>
		/// Returns true when the datastore is mounted on the given host, or on at least one host of
		/// the given cluster or datacenter, matched by reference value against MountedHostList; any
		/// other VsObject kind gives false.
		/// </summary>
		public bool IsUnmountedOnVsObject(VsObject vsObj)
		{
			if (vsObj is VsHostSystem)
			{
				return IsMountedOnHostByVimMor(vsObj.VimMor);
			}
			
			if (vsObj is VsCluster)
			{
				foreach(var hs in (vsObj as VsCluster).HostSystemList)
				{
					if (IsMountedOnHostByVimMor(hs.VimMor))
					{
						return true;
					}
				}
				return false;
			}

			if (vsObj is VsDatacenter)
			{
				foreach (var hs in (vsObj as VsDatacenter).HostSystemList)
				{
					if (IsMountedOnHostByVimMor(hs.VimMor))
					{
						return true;
					}
				}
				return false;
			}
			return false;
		}

		public bool IsUnmountedOnHost(VsHostSystem hs)
		{
			// Hosts match through VsObject.Equals, that is by equal managed object reference
			// values, not by object identity.
			return UnmountedHostList.FindIndex(h => h.Equals(hs)) >= 0;
		}

		public bool IsMountedOnHost(VsHostSystem hs)
        {
            return MountedHostList.FindIndex(h => h.Equals(hs)) >= 0;

		}

		public bool IsMountedOnHostByVimMor(ManagedObjectReference vimMor)
		{
			return MountedHostList.FindIndex(hs => hs.Equals(vimMor)) >= 0;
		}

		public bool IsMountedOnHostByPluginMorName(string entryName)
		{
			// Matches hosts by Name, which may trigger a name lookup for each host in the list.
			return MountedHostList.FindIndex(hs => hs.EqualsEntryName(entryName)) >= 0;
		}

		public List<VsRemoteNas> RemoteNasList
		{
			get
			{
				if (_remoteNasList == null)
				{
                    // NFS datastores load through GetNfsNas and VMFS ones through GetIscsiNas; any
                    // other type returns a new empty list that is not cached, so the type check
                    // runs again on every read.
                    if (Type == VsUtil.DsType.NFS)
                    {
                        GetNfsNas();
                    }
                    else
                        if (Type == VsUtil.DsType.VMFS)
                        {
                            GetIscsiNas();
                        }
                        else
                        {
                            return new List<VsRemoteNas>();
                        }
				}
				return _remoteNasList;
			}
		}

        public List<string> RemoteNasHost
        {
            get
            {
                // Collects distinct RemoteHost values in first-seen order, e.g. hosts A, B, A give
                // [A, B].
                var list = new List<string>();
                foreach (var remoteNas in RemoteNasList)
                {
                    if (!list.Contains(remoteNas.RemoteHost))
                    {
                        list.Add(remoteNas.RemoteHost);
                    }
                }
                return list;
            }
        }

		public List<string> getRemoteIscsiTargetIqnByHost(VsHostSystem hs)
		{
            // NFS datastores give null rather than an empty list, so callers must check for null.
            if (Type == VsUtil.DsType.NFS)
            {
                return null;
            }
			var list = new List<string>();
			foreach (var remoteNas in RemoteNasList)
			{
				var remoteIcsi = remoteNas as VsRemoteIscsi;
                // Each remote source is compared with the host's iSCSI entries for the first SCSI
                // disk name only, so ScsiDiskNames must hold at least one name; a target IQN is
                // added once even when several entries match it.
                foreach (VsRemoteIscsi v in hs.GetRemoteIscsiByNaa(ScsiDiskNames[0]))
				{
					if (remoteIcsi.TargetIQN.Equals(v.TargetIQN) && !list.Contains(remoteIcsi.TargetIQN))
					{
						list.Add(remoteIcsi.TargetIQN);
					}
				}
			}
			return list;
		}

		public List<VsVirtualMachine> ConnectedVirtualMachineList
		{
			get
			{
				if (_connectedVmList == null)
				{
					GetVirtualMachineList();
				}
				return _connectedVmList;
			}
		}

		public List<VsVirtualMachine> DisconnectedVirtualMachineList
		{
			get
			{
				if (_disconnectedVmList == null)
				{
					GetVirtualMachineList();
				}
				return _disconnectedVmList;
			}
		}

		public void RefreshDatastoreStorageInfo()
		{
			// Asks the server to refresh storage info for this datastore; the fields cached on
			// this object are not cleared.
			_vsUtil.VimSvc.RefreshDatastoreStorageInfo(_vimMor);
		}

		public override string ToString()
		{
			// Formatting reads Name and Type, so it can trigger a name lookup and GetSummary.
			return string.Format("{0} ({1})", Name, VsUtil.ConvertToDatastoreTypeString(Type));
		}
	}
}
