using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;
using Vim25Api;
using Jalderia.Agent.Common;
using Jalderia.Common;

namespace Jalderia.VmwareEsx
{
	/// <summary>
	/// This class represents the only instance of the one Virtual Machine that
	/// will be backup protected.
	/// We always have only 1 JalderiaEsxVirtualMachine
	/// </summary>
	public class JalderiaEsxVirtualMachine : IJalderiaBackupItemEsx
    {
		internal ManagedObjectReference _mor;
		public string _vmName;
		internal VirtualMachineConfigInfo _vmConfig;
		private VirtualMachineSnapshotInfo _snapInfo;
		private JalderiaEsxServer _parent;
		internal List<JalderiaEsxVirtualDisk> disks;
		internal List<JalderiaEsxVirtualMachineSnapshot> snapshots;
		internal string _resourcePoolName;
		internal ManagedObjectReference _datacentermor;
		internal ManagedObjectReference _computeresmor;
		internal List<ManagedObjectReference> resourcepools;

		public JalderiaEsxVirtualMachine(ManagedObjectReference mor, JalderiaEsxServer server)
		{
			// name, config, snapshot
			_parent = server;
			_mor = mor;
			// The result array follows the order of the property names requested, so index 0 is
			// the name, 1 the config and 2 the snapshot info. A VM with no snapshots leaves index
			// 2 null.
			object[] _r = JalderiaEsxManagedObject.getProperties(
				GetVimService(), GetServiceContent(),
				mor, new string[] { "name", "config", "snapshot" });
			_vmName = (string)(_r[0]);
			_vmConfig = (VirtualMachineConfigInfo)(_r[1]);
			_snapInfo = (VirtualMachineSnapshotInfo)(_r[2]);

			disks = new List<JalderiaEsxVirtualDisk>();
			snapshots = new List<JalderiaEsxVirtualMachineSnapshot>();
			resourcepools = new List<ManagedObjectReference>();

			_resourcePoolName = null;

			// The order matters: the disks need _vmConfig, and all three steps call the host
			// through _parent, which must already be set.
			RetriveVirtualDisks();
			RetriveSnapshots();
			RetriveResourcePool();
		}

		private void RetriveVirtualDisks()
		{
			if (_vmConfig == null)
				return;
			VirtualDevice[] devices = _vmConfig.hardware.device;
			for (int i = 0; i < devices.Length; i++) {
				// VirtualDevice has these subclasses:
				// 1) VirtualController VirtualDevice
				// 2) VirtualDisk VirtualDevice
				// 3) VirtualEthernetCard VirtualDevice
				// 4) VirtualFloppy VirtualDevice
				// 5) VirtualKeyboard VirtualDevice
				// 6) VirtualMachineVideoCard VirtualDevice
				// 7) VirtualMemoryDevice VirtualDevice
				// 8) VirtualMouse VirtualDevice
				// 9) VirtualParallelPort VirtualDevice
				// 10) VirtualPCIController VirtualDevice
				// 11) VirtualPCNet32 VirtualEthernetCard
				// 12) VirtualPointingDevice VirtualDevice
				// 13) VirtualSCSIPassthrough VirtualDevice
				// 14) VirtualSerialPort VirtualDevice
				// 15) VirtualSIOController VirtualDevice
				// 16) VirtualUSBController VirtualDevice
				// and 17 more classes implementing this...
				if (devices[i].GetType().FullName.Equals("VimApi.VirtualDisk")
					|| devices[i].GetType().FullName.Equals("Vim25Api.VirtualDisk")) {
					// The device index i is passed to the disk, and SetDeviceKey records
					// devices[i].key separately. The key is what the ByHwKey lookups use.
					JalderiaEsxVirtualDisk vd = new JalderiaEsxVirtualDisk(this, i);
					// devices[i] is a VirtualDisk
					// backing is VirtualDiskFlatVer2BackingInfo

					VirtualDeviceFileBackingInfo backingInfo = (VirtualDeviceFileBackingInfo)(devices[i].backing);
					vd.SetInfo(backingInfo.fileName, devices[i].deviceInfo.label,
						devices[i].deviceInfo.summary);

					disks.Add(vd);
					vd.SetDeviceKey(devices[i].key);
					// DeviceInfo DynamicData
					// Backing info VimApi.VirtualDeviceBackingInfo

					VirtualDiskFlatVer2BackingInfo backing = devices[i].backing as VirtualDiskFlatVer2BackingInfo;

					if (backing != null) {
						string c = backing.changeId;
						VirtualDiskFlatVer2BackingInfo par = backing.parent;
						if (par != null) {
							VirtualDeviceFileBackingInfo parbacking = par;
							if (parbacking != null) {
								vd.SetParentDiskInfo(parbacking.fileName);
							}
						}
					}
				}
			}
		}

		private void traverseSnapshotTree(VirtualMachineSnapshotTree[] snapTree, JalderiaEsxVirtualMachineSnapshot parent)
		{
			if (snapTree == null)
				return;
			for (int ii = 0; ii < snapTree.Length; ii++) {
				VirtualMachineSnapshotTree node = snapTree[ii];
				// retrieve snapshot extrainfo
				VirtualMachineConfigInfo snapshotconfig = null;
				ManagedObjectReference snap = node.snapshot;
				if (snap != null) {
					object[] results2 = JalderiaEsxManagedObject.getProperties(
						GetVimService(), GetServiceContent(),
						snap, new string[] { "config" });
					snapshotconfig = (VirtualMachineConfigInfo)results2[0];
				}

				JalderiaEsxVirtualMachineSnapshot newsnap = null;
				if (parent == null) {
					newsnap = new JalderiaEsxVirtualMachineSnapshot(this, node.name,
						node.snapshot);
					newsnap.RetriveVirtualDisks(snapshotconfig);
					snapshots.Add(newsnap);
				} else {
					newsnap = new JalderiaEsxVirtualMachineSnapshot(parent, node.name,
						node.snapshot);
					newsnap.RetriveVirtualDisks(snapshotconfig);
					parent.childs.Add(newsnap);
				}
				// snapshotconfig stays null when node.snapshot is null, and this line then
				// dereferences it, so every tree node is expected to carry a snapshot reference.
				newsnap.SetChangeVersion(snapshotconfig.changeVersion);
				// Snapshots built on the first read start with _refreshOk false, and
				// updateSnapshotTree sets it to true for snapshots it finds again.
				newsnap._refreshOk = false;
				VirtualMachineSnapshotTree[] children = node.childSnapshotList;
				traverseSnapshotTree(children, newsnap);
			}
		}

		private void RetriveSnapshots()
		{
			// retrieve snapshots from snapinfo - snapinfo is in the same format as managed object so do traverse
			if (_snapInfo == null)
				return;
			traverseSnapshotTree(_snapInfo.rootSnapshotList, null);
		}

		private void updateSnapshotTree(VirtualMachineSnapshotTree[] snapTree, JalderiaEsxVirtualMachineSnapshot parent)
		{
			if (snapTree == null)
				return;
			for (int ii = 0; ii < snapTree.Length; ii++) {
				VirtualMachineSnapshotTree node = snapTree[ii];
				// retrieve snapshot extrainfo
				VirtualMachineConfigInfo snapshotconfig = null;
				ManagedObjectReference snap = node.snapshot;
				if (snap != null) {
					object[] results2 = JalderiaEsxManagedObject.getProperties(
						GetVimService(), GetServiceContent(),
						snap, new string[] { "config" });
					snapshotconfig = (VirtualMachineConfigInfo)results2[0];
				}
				string changeVer = snapshotconfig.changeVersion;
				// An existing snapshot is matched by its change version, not by name or reference,
				// so a snapshot already in the tree is only marked as refreshed and is not built
				// again.
				JalderiaEsxVirtualMachineSnapshot existsnap = FindSnapshotByChangeVersion(changeVer);
				if (existsnap != null) {
					existsnap._refreshOk = true;
				} else {
					if (parent == null) {
						existsnap = new JalderiaEsxVirtualMachineSnapshot(this, node.name,
							node.snapshot);
						existsnap.RetriveVirtualDisks(snapshotconfig);
						snapshots.Add(existsnap);
					} else {
						existsnap = new JalderiaEsxVirtualMachineSnapshot(parent, node.name,
							node.snapshot);
						existsnap.RetriveVirtualDisks(snapshotconfig);
						parent.childs.Add(existsnap);
					}
					existsnap._refreshOk = true;
				}
				VirtualMachineSnapshotTree[] children = node.childSnapshotList;
				// Children go through updateSnapshotTree as well, so snapshots already in the
				// tree are matched and not built again.
				updateSnapshotTree(children, existsnap);
			}
		}

		// snapshotName may be null, signifing no name as in CH command without N4M
		public bool RefreshVMAfterSnapshot(string snapshotname)
		{
			// after a snapshot is taken, update the vmconfig and snapshot info
			object[] _r = JalderiaEsxManagedObject.getProperties(
				GetVimService(), GetServiceContent(),
				_mor, new string[] { "config", "snapshot" });
			VirtualMachineConfigInfo _vmConfigt = (VirtualMachineConfigInfo)(_r[0]);
			VirtualMachineSnapshotInfo _snapInfot = (VirtualMachineSnapshotInfo)(_r[1]);
			ManagedObjectReference currsnap = _snapInfot.currentSnapshot;
			// forget previous disks
			disks.Clear();
			_vmConfig = _vmConfigt;
			RetriveVirtualDisks();
			updateSnapshotTree(_snapInfot.rootSnapshotList, null);
			// This always returns false, whatever the refresh did.
			return false;
		}

		public bool RefreshVMAfterDeleteSnapshot(JalderiaEsxVirtualMachineSnapshot snap)
		{
			// just return true
			return true;
		}

		public bool CreateSnapshot(string snapname, string description)
		{
			ManagedObjectReference snapref = GetVimService().CreateSnapshot_Task(_mor,
															snapname, description, false, true);
			string waitResult = JalderiaEsxManagedObject.WaitForTask(GetVimService(), _parent.GetPropertyCollection(), snapref);
			// Only the exact string "success" returned by WaitForTask counts as success. Every
			// other result, failure included, gives false.
			if (waitResult == "success")
				return true;
			return false;
		}

		public bool DeleteSnapshot(ManagedObjectReference snapmor)
		{
			ManagedObjectReference refSnap = GetVimService().RemoveSnapshot_Task(snapmor,
															false, true, false);
			string waitResult = JalderiaEsxManagedObject.WaitForTask(GetVimService(), _parent.GetPropertyCollection(), refSnap);
			return waitResult == "success";
		}

		public bool UnregisterVM()
		{
			// UnregisterVM removes the machine from the inventory but leaves its files on the
			// datastore. Destroy_Task in UnregisterVM2 and DeleteVM is the call that goes further.
			GetVimService().UnregisterVM(_mor);
			// Always returns true. A failure comes through as a SOAP exception instead.
			return true;
		}
		public bool UnregisterVM2()
		{
			// UnregisterAndDestroy_Task belongs to Folder (it empties a whole folder); for one VM,
			// Destroy_Task unregisters it and deletes its files.
			ManagedObjectReference task = GetVimService().Destroy_Task(_mor);
			string waitResult = JalderiaEsxManagedObject.WaitForTask(GetVimService(), _parent.GetPropertyCollection(), task);
			return waitResult == "success";
		}

		public bool DeleteVM()
		{
			ManagedObjectReference task = GetVimService().Destroy_Task(_mor);
			string waitResult = JalderiaEsxManagedObject.WaitForTask(GetVimService(), _parent.GetPropertyCollection(), task);
			if (waitResult == "success")
				return true;
			return false;
		}

		public bool EnableCBT()
		{
			// VirtualMachineConfigSpec contains a boolean CBT
			// VirtualMachineMetadataManager - VmConsolidateSnapshot
			// VirtualMachine contains a VirtualMachineConfig
			// VirtualMachineConfig contains boolean enableChangedBlockTracking
			// perform vim.VirtualMachine.reconfigure with the spec

			VirtualMachineConfigSpec spec = new VirtualMachineConfigSpec();
			// Only this field is set in the spec, so the reconfigure leaves all other settings
			// unchanged. On the host, the tracking takes effect only after a power cycle or a
			// snapshot.
			spec.changeTrackingEnabled = true;
			spec.changeTrackingEnabledSpecified = true;
			ManagedObjectReference task = GetVimService().ReconfigVM_Task(_mor, spec);
			string waitresult = JalderiaEsxManagedObject.WaitForTask(GetVimService(), _parent.GetPropertyCollection(), task);
			if (waitresult == "success")
				return true;
			return false;
		}

		/// <summary>
		/// Revert VM to snapshot state
		/// </summary>
		/// <param name="snap">Snapshot to revert to. Will raise an exception if the snapshot does not belong to the VM or if the VM has no snapshots</param>
		/// <returns>True on success, false in case of error</returns>
		public bool RevertToSnapshot(JalderiaEsxVirtualMachineSnapshot snap)
		{
			// A null host leaves the choice of host to the server. suppressPowerOn = false means a
			// snapshot taken while powered on brings the VM back up powered on.
			ManagedObjectReference ret = GetVimService().RevertToSnapshot_Task(snap._snapmor, null, false, false);
			string waitResult = JalderiaEsxManagedObject.WaitForTask(GetVimService(), _parent.GetPropertyCollection(), ret);
			if (waitResult == "success")
				return true;
			return false;
		}

		public VirtualMachinePowerState GetPowerState()
		{
			object[] _r = JalderiaEsxManagedObject.getProperties(
				GetVimService(), GetServiceContent(),
				_mor, new string[] { "runtime" });
			VirtualMachineRuntimeInfo RuntimeInfo = (VirtualMachineRuntimeInfo)(_r[0]);
			return RuntimeInfo.powerState;
		}

		public bool IsVMPowerOn()
		{
			return GetPowerState() == VirtualMachinePowerState.poweredOn;
		}

		public bool IsVMSuspended()
		{
			return GetPowerState() == VirtualMachinePowerState.suspended;
		}

		public void PrintAllVMFilenames()
		{
			// Get Layout of VM
			object[] _r = JalderiaEsxManagedObject.getProperties(
				GetVimService(), GetServiceContent(),
				_mor, new string[] { "layoutEx" });
			VirtualMachineFileLayoutEx filelayout = (VirtualMachineFileLayoutEx)(_r[0]);

			VirtualMachineFileLayoutExFileInfo[] files = filelayout.file;
			foreach (VirtualMachineFileLayoutExFileInfo fi in files)
				Console.WriteLine("VM File is '" + fi.name + "'");
		}

		public bool IsCBTEnabled()
		{
			// In Vim25 reading the current configuration is simple,
			// everything we need is in config
			return _vmConfig.changeTrackingEnabled;
		}

		internal ManagedObjectReference GetMorParent(ManagedObjectReference mor)
		{
			object[] _r2 = JalderiaEsxManagedObject.getProperties(
				GetVimService(), GetServiceContent(),
				mor, new string[] { "parent" });
			ManagedObjectReference parent = (ManagedObjectReference)_r2[0];
			return parent;
		}

		internal ManagedObjectReference GetMorMorProperty(
				ManagedObjectReference mor, string name)
		{
			object[] _r2 = JalderiaEsxManagedObject.getProperties(
				GetVimService(), GetServiceContent(),
				mor, new string[] { name });
			ManagedObjectReference mor2 = (ManagedObjectReference)_r2[0];
			return mor2;
		}

		internal string GetMorName(ManagedObjectReference mor)
		{
			if (mor == null)
				return null;
			object[] _r2 = JalderiaEsxManagedObject.getProperties(
				GetVimService(), GetServiceContent(),
				mor, new string[] { "name" });
			string name = (string)_r2[0];
			return name;
		}

		/// <summary>
		/// Return MOR as string - we use ResourcePoolTag as an indicator if this is the right machine provided by user and confirmed owner has not been renamed
		/// </summary>
		/// <returns></returns>
		public string GetVmMorTag()
		{
			return _mor.Value;
		}

		public int GetNumberDisksInCurrentConfig()
		{
			return disks.Count;
		}

		public JalderiaEsxVirtualDisk GetCurrentConfigDisk(int index)
		{
			return disks[index];
		}

		public int GetNumberOfResourcePools()
		{
			return resourcepools.Count;
		}

		public string GetResourcePoolName(int index)
		{
			return GetMorName(resourcepools[index]);
		}

		public string GetResourcePoolTag(int index)
		{
			return resourcepools[index].Value;
		}

		public string GetDatacenterName()
		{
			return GetMorName(_datacentermor);
		}

		public string GetDatacenterTag()
		{
			if (_datacentermor == null)
				return null;
			return _datacentermor.Value;
		}

		public string GetComputerNameE()
		{
			return GetMorName(_computeresmor);
		}

		public string GetComputerTag()
		{
			if (_computeresmor == null)
				return null;
			return _computeresmor.Value;
		}

		public VirtualDevice GetDiskVirtualDeviceByHwKey(int hwkey)
		{
			// Looks in the cached config, so disks added after the last refresh are not found. It
			// matches any device type by key, which lets the controller lookups below use it too.
			VirtualHardware _hardware = _vmConfig.hardware;
			VirtualDevice[] devices = _hardware.device;
			foreach (VirtualDevice d in devices) {
				if (d.key == hwkey)
					return d;
			}
			return null;
		}

		public long GetDiskSizeByHwKey(int hwkey)
		{
			VirtualDevice d = GetDiskVirtualDeviceByHwKey(hwkey);
			if (d == null)
				return 0;
			if (d is VirtualDisk) {
				VirtualDisk vd = (VirtualDisk)d;
				// The size is in kilobytes, so a 40 GB disk returns 41943040. Zero means there is
				// no such key, or the key is not a disk.
				return vd.capacityInKB;
			}
			return 0;
		}

		public int GetDiskUnitNumberByHwKey(int hwkey)
		{
			VirtualDevice d = GetDiskVirtualDeviceByHwKey(hwkey);
			if (d == null)
				return -1;
			if (d is VirtualDisk) {
				VirtualDisk vd = (VirtualDisk)d;
				return vd.unitNumber;
			}
			return -1;
		}

		public int GetControllerKeyByDiskHwKey(int hwkey)
		{
			VirtualDevice d = GetDiskVirtualDeviceByHwKey(hwkey);
			// Zero is the "not found" value here, while the unit and bus lookups use -1.
			if (d == null)
				return 0;
			if (d is VirtualDisk) {
				VirtualDisk vd = (VirtualDisk)d;
				return vd.controllerKey;
			}
			return 0;
		}

		public int GetBusNumberByControllerHwKey(int hwkey)
		{
			VirtualDevice d = GetDiskVirtualDeviceByHwKey(hwkey);
			if (d == null)
				return -1;
			if (d is VirtualController) {
				VirtualController vc = (VirtualController)d;
				return vc.busNumber;
			}
			return -1;
		}

		public bool IsControllerIDEByControllerHwKey(int hwkey)
		{
			VirtualDevice d = GetDiskVirtualDeviceByHwKey(hwkey);
			if (d == null)
				return false;
			if (d is VirtualController) {
				VirtualController vc = (VirtualController)d;
				if (vc is VirtualIDEController)
					return true;
				return false;
			}
			return false;
		}

		private void RetriveResourcePool()
		{
			object[] _r = JalderiaEsxManagedObject.getProperties(
				GetVimService(), GetServiceContent(),
				_mor, new string[] { "resourcePool" });
			ManagedObjectReference resourcepool = (ManagedObjectReference)(_r[0]);

			if (resourcepool != null) {
				// The text starts from the raw reference value and then takes on the name, type,
				// ancestors and owner. Text and GetSummaryInfo show it as it is, and nothing
				// parses it.
				_resourcePoolName = resourcepool.Value;
				resourcepools.Add(resourcepool);
				object[] _t = JalderiaEsxManagedObject.getProperties(
					GetVimService(), GetServiceContent(),
					resourcepool, new string[] { "name" });
				string resourcepoolname = (string)(_t[0]);
				_resourcePoolName = _resourcePoolName + " = " + resourcepoolname;
				_resourcePoolName = _resourcePoolName + ":" + resourcepool.type;
				ManagedObjectReference mor = resourcepool;
				// Walks up the inventory while the object is a container type. The loop stops
				// after reaching the first other type, such as Datacenter, or a null parent. Each
				// step appends "\name:type", so a pool "Resources" under a compute resource "c1"
				// in datacenter "dc" gives "resgroup-8 =
				// Resources:ResourcePool\c1:ComputeResource\host:Folder\dc:Datacenter".
				while (mor.type.Equals("VirtualApp") ||
						mor.type.Equals("ResourcePool") ||
						mor.type.Equals("ComputeResource") ||
						mor.type.Equals("Folder") ||
						mor.type.Equals("ClusterComputeResource")) {
					object[] _r2 = JalderiaEsxManagedObject.getProperties(
						GetVimService(), GetServiceContent(),
						mor, new string[] { "parent" });
					mor = (ManagedObjectReference)_r2[0];
					if (mor == null)
						break;
					// This check runs only on the object that ends the loop, because Datacenter is
					// not a container type the loop continues through.
					if (mor.type.Equals("Datacenter")) {
						_datacentermor = mor;
					}
					// Nested pools are added in order from the nearest pool up to the outermost,
					// after the VM's own pool at index 0.
					if (mor.type.Equals("ResourcePool")) {
						resourcepools.Add(mor);
					}
					object[] _r3 = JalderiaEsxManagedObject.getProperties(
						GetVimService(), GetServiceContent(),
						mor, new string[] { "name" });
					string pname = (string)_r3[0];
					_resourcePoolName = _resourcePoolName + "\\" + pname + ":" + mor.type;
				}
				// get the owner of resource pool
				object[] _r4 = JalderiaEsxManagedObject.getProperties(
					GetVimService(), GetServiceContent(),
					resourcepool, new string[] { "owner" });
				ManagedObjectReference computeres = (ManagedObjectReference)_r4[0];
				_computeresmor = computeres;
				if (computeres != null) {
					object[] _r3 = JalderiaEsxManagedObject.getProperties(
						GetVimService(), GetServiceContent(),
						computeres, new string[] { "name" });
					string computerresourcename = (string)_r3[0];
					_resourcePoolName = _resourcePoolName + ":" + computerresourcename;
				} else
					_resourcePoolName += ":NO_COMPUTE_RESOURCE";
			} else
				_resourcePoolName = "NO_RESOURCE_POOL_NAME";
		}

		// helper method to return VimService from the containing parent
		internal VimService GetVimService()
		{
			return _parent._service;
		}

		// helper method to return service content from the containing parent
		internal ServiceContent GetServiceContent()
		{
			return _parent.ServiceContent;
		}

		public JalderiaEsxVirtualDisk FindDiskByName(string name)
		{
			
			foreach (JalderiaEsxVirtualDisk disk in disks) {
				if (disk._diskName.Equals(name))
					return disk;
			}
			foreach (JalderiaEsxVirtualMachineSnapshot snap in snapshots) {
				JalderiaEsxVirtualDisk disk = snap.FindDiskByName(name);
				if (disk != null)
					return disk;
			}
			
			return null;
		}

		public JalderiaEsxVirtualMachineSnapshot FindSnapshotByName(string name)
		{
			foreach (JalderiaEsxVirtualMachineSnapshot snap in snapshots) {
				JalderiaEsxVirtualMachineSnapshot snap2 = snap.FindSnapshotByName(name);
				if (snap2 != null)
					return snap2;
			}
			return null;
		}

		public JalderiaEsxVirtualMachineSnapshot FindSnapshotByDiskName(string diskname)
		{
			foreach (JalderiaEsxVirtualMachineSnapshot snap in snapshots) {
				JalderiaEsxVirtualMachineSnapshot snap2 = snap.FindSnapshotByDiskName(diskname);
				if (snap2 != null)
					return snap2;
			}
			return null;
		}

		public JalderiaEsxVirtualMachineSnapshot FindSnapshotByChangeVersion(string changeversion)
		{
			foreach (JalderiaEsxVirtualMachineSnapshot snap in snapshots) {
				JalderiaEsxVirtualMachineSnapshot snap2 = snap.FindSnapshotByChangeVersion(changeversion);
				if (snap2 != null)
					return snap2;
			}
			return null;
		}

		public JalderiaEsxVirtualMachineSnapshot FindSnapshotByHandleName(string name)
		{
			foreach (JalderiaEsxVirtualMachineSnapshot snap in snapshots) {
				JalderiaEsxVirtualMachineSnapshot snap2 = snap.FindSnapshotByHandleName(name);
				if (snap2 != null)
					return snap2;
			}
			return null;
		}

		public bool IsMachineHandleName(string s)
		{
			// s could be:
			//  machinename, morvalue, morvaluewithcollection
			if (_mor == null)
				return false;
			// Only the reference value is compared, even though the comment above lists names as
			// well. A null s throws.
			if (s.Equals(_mor.Value))
				return true;
			return false;
		}
		/// <summary>
		/// Returns the enumerator of JalderiaEsxVirtualDisk items.
		/// </summary>
		/// <returns></returns>
		public IEnumerator<IJalderiaBackupItem> GetEnumerator()
		{
			foreach( JalderiaEsxVirtualDisk d in disks ) {
				yield return (IJalderiaBackupItem)d;
			}
			foreach( JalderiaEsxVirtualMachineSnapshot s in snapshots ) {
				yield return (IJalderiaBackupItem)s;
			}
		}

		/// <summary>
		/// Get enumerator of IJalderiaBackupItem
		/// </summary>
		public System.Collections.Generic.IEnumerable<Jalderia.Agent.Common.IJalderiaBackupItem> Items
		{
			get {
				JalderiaEsxEnumerable e = new JalderiaEsxEnumerable(this);
				return e;
			}
		}
		/// <summary>
		/// Return count of contained (2nd level) backup items (e.g.
		/// Disks. In other case returns 0.
		/// </summary>
		public int ItemCount
		{
			get {
				int total = (disks == null) ? 0 : disks.Count;
				// This counts top-level snapshots only, so it matches what GetEnumerator yields.
				total += (snapshots == null) ? 0 : snapshots.Count;
				return total;
			}
		}
		/// <summary>
		/// Returns the parent item in the backup hierarchy.
		/// </summary>
		public IJalderiaBackupItem Parent
		{
			get { return _parent; }
		}
		/// <summary>
		/// Returns the display name of the object.
		/// </summary>
		public string Name
		{
			get { 
				return _vmName; 
			}
		}
		/// <summary>
		/// Returns some more info about the item.
		/// </summary>
		public string Text
		{
			get { 
				// Each read makes up to two property round trips to the host for the power state,
				// so Text is not a cheap property.
				string t = "VM ";
				if (_resourcePoolName == null)
					t += "NoResourcePool";
				else
					t = t + "ResourcePool{" + _resourcePoolName + "}";
				if (IsVMPowerOn())
					t += ", PoweredOn";
				else if (IsVMSuspended())
					t += ", Suspended";
				else
					t += ",PoweredOff";
				if (_mor == null)
					t += ", NULL mor";
				else
					t = t + ", MOR " + _mor.Value;
				return t;
			}
		}
		/// <summary>
		/// tag string
		/// </summary>
		public object Tag
		{
			get { 
				// This throws if _mor is null, unlike Text, which checks for null.
				return _mor.Value;
			}
		}

		public string GetSummaryInfo()
		{
			string text = "Virtual Machine:\n";
			text = text + "Name '" + _vmName + "'\n";
			if (_resourcePoolName == null) {
				text += "Resource pool: none\n";
			} else {
				text = text + "Resource pool: '" + _resourcePoolName + "'\n";
			}
			return text;
		}
    }
}
