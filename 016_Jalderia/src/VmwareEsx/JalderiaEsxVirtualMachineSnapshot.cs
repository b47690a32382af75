/*
 * Models one snapshot in an ESX virtual machine's snapshot tree as a backup item. Each node holds
 * its child snapshots and the virtual disks read from that snapshot's VirtualMachineConfigInfo.
 * RetriveVirtualDisks must run with a non-null config before the disk, CBT and hardware-key
 * queries, because they read disks or vmcfg. The Find methods search depth-first, checking this
 * node before its children. GetVMParent climbs the parent chain to the owning virtual machine,
 * whose service handles deletion and changed-block queries.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Jalderia.Agent.Common;
using Vim25Api;

namespace Jalderia.VmwareEsx
{
    /// <summary>
    /// A backup item node whose children, as seen through enumeration and ItemCount, are its child
    /// snapshots followed by its disks.
    /// </summary>
    public class JalderiaEsxVirtualMachineSnapshot : IJalderiaBackupItemEsx
    {
        /// <summary>
        /// Each constructor sets exactly one of these two parent fields and sets the other to null,
        /// so a node's position in the tree is fixed when it is built.
        /// </summary>
        private JalderiaEsxVirtualMachine _vmparent;
        private JalderiaEsxVirtualMachineSnapshot _snapparent;
        public string _snapshotName;
        /// <summary>
        /// Child snapshots, searched recursively by the Find methods that walk the tree.
        /// </summary>
        internal List<JalderiaEsxVirtualMachineSnapshot> childs;
        /// <summary>
        /// RetriveVirtualDisks appends to this list and never clears it first.
        /// </summary>
        internal List<JalderiaEsxVirtualDisk> disks;
        /// <summary>
        /// Stays null until RetriveVirtualDisks stores a config, and the hardware-key methods
        /// dereference it.
        /// </summary>
        internal VirtualMachineConfigInfo vmcfg;

        // snapshot morefer
        internal Vim25Api.ManagedObjectReference _snapmor;
        /// <summary>
        /// The value FindSnapshotByChangeVersion compares against, set through SetChangeVersion.
        /// </summary>
        internal string _changeVersion;
        internal bool _refreshOk;

        /// <summary>
        /// Builds a top-level snapshot that hangs directly off the virtual machine.
        /// </summary>
        public JalderiaEsxVirtualMachineSnapshot(JalderiaEsxVirtualMachine vmparent, string snapshotName, Vim25Api.ManagedObjectReference snapmor)
        {
            _vmparent = vmparent;
            _snapparent = null;
            _snapshotName = snapshotName;
            childs = new List<JalderiaEsxVirtualMachineSnapshot>();
            disks = new List<JalderiaEsxVirtualDisk>();
            vmcfg = null;
            _snapmor = snapmor;
        }
        /// <summary>
        /// Builds a nested snapshot whose virtual machine is reached through its parent snapshot.
        /// </summary>
        public JalderiaEsxVirtualMachineSnapshot(JalderiaEsxVirtualMachineSnapshot snapparent, string snapshotName, Vim25Api.ManagedObjectReference snapmor)
        {
            _vmparent = null;
            _snapparent = snapparent;
            _snapshotName = snapshotName;
            childs = new List<JalderiaEsxVirtualMachineSnapshot>();
            disks = new List<JalderiaEsxVirtualDisk>();
            vmcfg = null;
            _snapmor = snapmor;
        }
        public void SetChangeVersion(string x)
        {
            _changeVersion = x;
        }
        /// <summary>
        /// Scans the device array and creates one disk object per VirtualDisk, passing the device's
        /// array index. For example, with devices [controller, disk, cdrom, disk], two disks are
        /// created with indices 1 and 3.
        /// </summary>
        public void RetriveVirtualDisks(VirtualMachineConfigInfo cfg)
        {
            vmcfg = cfg;
            if (vmcfg != null)
            {
                VirtualDevice[] list = vmcfg.hardware.device;
                for (int i = 0; i < list.Length; i++)
                {
                    // Compares exact type names, so a subclass of VirtualDisk would not match.
                    if ((list[i].GetType().FullName.Equals("VimApi.VirtualDisk")) ||
                        (list[i].GetType().FullName.Equals("Vim25Api.VirtualDisk")))
                    {
                        JalderiaEsxVirtualDisk pdisk = new JalderiaEsxVirtualDisk(this, i);
                        // The cast throws InvalidCastException if a disk's backing is not
                        // file-based.
                        VirtualDeviceFileBackingInfo backinginfo = ((VirtualDeviceFileBackingInfo)list[i].backing);
                        pdisk.SetInfo(backinginfo.fileName, list[i].deviceInfo.label, list[i].deviceInfo.summary);
                        disks.Add(pdisk);
                        // The device key matches device.key in vmcfg.hardware.device, which is
                        // what the hwkey methods search by.
                        pdisk.SetDeviceKey(list[i].key);

                        /* flat info object */
                        VirtualDiskFlatVer2BackingInfo flatinfo = list[i].backing as VirtualDiskFlatVer2BackingInfo;
                        // Only flat version 2 backings are inspected for a parent disk; any other
                        // backing type records no parent.
                        if (flatinfo != null)
                        {
                            string x_changeId = flatinfo.changeId;
                            // The parent backing is the disk's predecessor in its backing chain,
                            // and its file name is recorded on the disk.
                            VirtualDiskFlatVer2BackingInfo parent = flatinfo.parent;
                            if (parent != null)
                            {
                                VirtualDeviceFileBackingInfo parentinfo = parent;
                                if (parentinfo != null)
                                {
                                    pdisk.SetParentDiskInfo(parentinfo.fileName);
                                }
                            }
                        }
                    }
                }
            }


        }
        /// <summary>
        /// Checks this node's disks first and then recurses into children in list order, returning
        /// the first match or null.
        /// </summary>
        public JalderiaEsxVirtualDisk FindDiskByName(string name)
        {
            foreach (JalderiaEsxVirtualDisk dsk in disks)
                if (dsk._diskName.Equals(name)) return dsk;
            foreach (JalderiaEsxVirtualMachineSnapshot snap in childs)
            {
                JalderiaEsxVirtualDisk res = snap.FindDiskByName(name);
                if (res != null) return res;
            }
            return null;
        }
        /// <summary>
        /// Unlike the name search, this checks only this node's own disks and never its children.
        /// </summary>
        public JalderiaEsxVirtualDisk FindDiskByKey(int key)
        {
            foreach (JalderiaEsxVirtualDisk dsk in disks)
                if (dsk._key == key) return dsk;
            return null;
        }
        /// <summary>
        /// Throws NullReferenceException when name is null, because Equals is called on the
        /// argument.
        /// </summary>
        public JalderiaEsxVirtualMachineSnapshot FindSnapshotByName(string name)
        {
            if (name.Equals(this.Name)) return this;
            foreach (JalderiaEsxVirtualMachineSnapshot snp in childs)
            {
                JalderiaEsxVirtualMachineSnapshot res = snp.FindSnapshotByName(name);
                if (res != null) return res;
            }
            return null;
        }
        /// <summary>
        /// A node whose change version was never set compares as unequal, so the search moves on to
        /// its children.
        /// </summary>
        public JalderiaEsxVirtualMachineSnapshot FindSnapshotByChangeVersion(string changeversion)
        {
            if (changeversion.Equals(this._changeVersion)) return this;
            foreach (JalderiaEsxVirtualMachineSnapshot snp in childs)
            {
                JalderiaEsxVirtualMachineSnapshot res = snp.FindSnapshotByChangeVersion(changeversion);
                if (res != null) return res;
            }
            return null;
        }
        /// <summary>
        /// Returns the snapshot that owns the named disk, not the disk itself.
        /// </summary>
        public JalderiaEsxVirtualMachineSnapshot FindSnapshotByDiskName(string diskname)
        {
            foreach (JalderiaEsxVirtualDisk dsk in disks)
                if (dsk._diskName.Equals(diskname)) return this;
            foreach (JalderiaEsxVirtualMachineSnapshot snp in childs)
            {
                JalderiaEsxVirtualMachineSnapshot res = snp.FindSnapshotByDiskName(diskname);
                if (res != null) return res;
            }
            return null;
        }
        /// <summary>
        /// Matches against the managed object reference's Value, which is the same string that Tag
        /// returns.
        /// </summary>
        public JalderiaEsxVirtualMachineSnapshot FindSnapshotByHandleName(string name)
        {
            if (name.Equals(this._snapmor.Value)) return this;
            foreach (JalderiaEsxVirtualMachineSnapshot snp in childs)
            {
                JalderiaEsxVirtualMachineSnapshot res = snp.FindSnapshotByHandleName(name);
                if (res != null) return res;
            }
            return null;
        }
        /// <summary>
        /// Yields all child snapshots before any disks, which matches the two lists that ItemCount
        /// adds together.
        /// </summary>
        public IEnumerator<IJalderiaBackupItem> GetEnumerator()
        {
            foreach (var s in childs)
                yield return s;
            foreach (var d in disks)
                yield return d;
        }

        public IEnumerable<IJalderiaBackupItem> Items
        {
            get
            {
                JalderiaEsxEnumerable enumsnaps = new JalderiaEsxEnumerable(this);
                return enumsnaps ;
            }
        }
        /// <summary>
        /// Tolerates null lists, although both constructors create them.
        /// </summary>
        public int ItemCount
        {
            get
            {
                int count = 0;
                if (childs != null) count += childs.Count;
                if (disks != null) count += disks.Count;
                return count;
            }
        }
        /// <summary>
        /// Returns the virtual machine for a top-level snapshot and the enclosing snapshot for a
        /// nested one.
        /// </summary>
        public IJalderiaBackupItem Parent
        {
            get
            {
                if (_vmparent != null)
                    return _vmparent;
                else if (_snapparent != null)
                    return _snapparent;

                return null;
            }
        }

        public string Name
        {
            get
            {
                return _snapshotName;
            }
        }
        public string Text
        {
            get
            {
                string s = "Snapshot '";
                if (_snapmor != null)
                    s += "'" + _snapmor.Value + "'";
                else s += ", NULL mor";
                return s;
            }
        }
        public Object Tag
        {
            get
            {
                return _snapmor.Value;
            }
        }
        /// <summary>
        /// Only a top-level snapshot has _vmparent; a nested one reaches its VM through
        /// GetVMParent.
        /// </summary>
        public bool DeleteSnapshot()
        {
            return GetVMParent().DeleteSnapshot(this._snapmor);
        }
        /// <summary>
        /// Recurses upward until it finds a node with a virtual machine. For example, for snapshot
        /// C under B under A under the VM, it walks C to B to A and returns A's virtual machine.
        /// </summary>
        internal JalderiaEsxVirtualMachine GetVMParent()
        {
            if (_vmparent != null) return _vmparent;
            if (_snapparent != null)
                return _snapparent.GetVMParent();
            return null;
        }

        #region CBT ROUTINES
        /* check if cbt is enable */
        public bool IsCBTEnabled()
        {
            // Requires vmcfg to be set, so RetriveVirtualDisks must have received a config first.
            return vmcfg.changeTrackingEnabled;
        }
        public string GetSummaryInfo()
        {

            string summary = "Virtual machine snapshot";            
            return summary;
        }
        /// <summary>
        /// Asks the VM's service for areas of disk dkey that changed since changeid, starting at
        /// byte offset position and measured at this snapshot. It returns false only when
        /// changedArea is null, so an empty array still returns true.
        /// </summary>
        public bool RetriveCBTChanges(int dkey, long position, String changeid)
        {
            JalderiaEsxVirtualMachine vm = GetVMParent();
            DiskChangeInfo changeinfo = vm.GetVimService().QueryChangedDiskAreas(vm._mor,
                this._snapmor, dkey, position, changeid);
            if (changeinfo.changedArea == null)
                return false;
            return true;
        }
        /// <summary>
        /// Scans every device, controllers included, which lets the controller methods below reuse
        /// this lookup.
        /// </summary>
        public VirtualDevice GetDiskVirtualDeviceByHwKey(int hwkey)
        {
            VirtualHardware virtualHardware = this.vmcfg.hardware;
            VirtualDevice[] devices = virtualHardware.device;
            foreach (VirtualDevice device in devices)
            {
                if (device.key == hwkey)
                    return device;
            }
            return null;
        }
        /// <summary>
        /// Returns capacity in kilobytes, so a 20 GB disk gives 20971520. It returns 0 when the key
        /// is unknown or belongs to a device that is not a disk.
        /// </summary>
        public long GetDiskSizeByHwKey(int hwkey)
        {
            VirtualDevice device = GetDiskVirtualDeviceByHwKey(hwkey);
            if (device == null)
                return 0;
            else if (device is VirtualDisk)
            {
                VirtualDisk vdisk = (VirtualDisk)device;
                return vdisk.capacityInKB;
            }
            else
                return 0;
        }
        /// <summary>
        /// Returns -1 when the key is unknown or is not a disk, because 0 is a valid unit number.
        /// </summary>
        public int GetDiskUnitNumberByHwKey(int hwkey)
        {
            VirtualDevice device = GetDiskVirtualDeviceByHwKey(hwkey);
            if (device == null)
                return -1;
            else if (device is VirtualDisk)
            {
                VirtualDisk vdisk = (VirtualDisk)device;
                return vdisk.unitNumber;
            }
            else
                return -1;
        }
        /// <summary>
        /// Returns 0 when the key is unknown or is not a disk. The key it returns can be passed to
        /// GetBusNumberByControllerHwKey or IsControllerIDEByControllerHwKey.
        /// </summary>
        public int GetControllerKeyByDiskHwKey(int hwkey)
        {
            VirtualDevice device = GetDiskVirtualDeviceByHwKey(hwkey);
            if (device == null)
                return 0;
            else if (device is VirtualDisk)
            {
                VirtualDisk vdisk = (VirtualDisk)device;
                return vdisk.controllerKey;
            }
            else
                return 0;
        }
        /// <summary>
        /// Expects a controller key, such as one from GetControllerKeyByDiskHwKey, and returns -1
        /// when the key is not a controller.
        /// </summary>
        public int GetBusNumberByControllerHwKey(int hwkey)
        {
            VirtualDevice device = GetDiskVirtualDeviceByHwKey(hwkey);
            if (device == null)
                return -1;
            else if (device is VirtualController)
            {
                VirtualController ctrl = (VirtualController)device;
                return ctrl.busNumber;
            }
            else
                return -1;
        }
        /// <summary>
        /// Returns true only for an IDE controller, and false for other controller types, for
        /// non-controllers and for unknown keys.
        /// </summary>
        public bool IsControllerIDEByControllerHwKey(int hwkey)
        {
            VirtualDevice device = GetDiskVirtualDeviceByHwKey(hwkey);
            if (device == null)
                return false;
            else if (device is VirtualController)
            {
                VirtualController ctrl = (VirtualController)device;
                if (ctrl is Vim25Api.VirtualIDEController)
                    return true;
                return false;
            }
            else
                return false;
        }
        #endregion
    }
}
