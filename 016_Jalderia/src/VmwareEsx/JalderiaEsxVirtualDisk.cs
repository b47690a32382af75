/*
 * Models one virtual disk of an ESX virtual machine or of a VM snapshot, holding its name, label,
 * summary, parent disk name and hardware device key. The constructor used sets one owner reference
 * and nulls the other. Every owner-dependent member checks the VM owner first, then the snapshot
 * owner. Size, unit number, bus number and IDE status are not stored here but looked up from the
 * owner by the device key, so SetDeviceKey should run before those queries. As a backup item it is
 * a leaf that yields no children.
 */
using System.Collections;
using System.Collections.Generic;
using Jalderia.Agent.Common;

using Jalderia.VmwareEsx;

namespace Jalderia.VmwareEsx
{   
    public class JalderiaEsxVirtualDisk : IJalderiaBackupItemEsx, IJalderiaBackupItem
    {
        #region Fields

        /// <summary>
        /// Owner when built from a live VM; the snapshot constructor leaves it null.
        /// </summary>
        internal JalderiaEsxVirtualMachine _vmparent;
        internal JalderiaEsxVirtualMachineSnapshot _snapparent;
        /// <summary>
        /// Position passed in by the creator; no member shown here reads it.
        /// </summary>
        private int _index;

        public string _diskName;
        public string _diskLabel;
        public string _diskSummary;
        public string _parentDiskName;

        /// <summary>
        /// Stays 0 until SetDeviceKey is called, so earlier owner lookups are made with key 0.
        /// </summary>
        public int _key;    // deviceKey|key field of HW; 
                            //useful for disk size lookup via AttributeValue

        #endregion Fields


        public JalderiaEsxVirtualDisk(JalderiaEsxVirtualMachine vmparent, int index)
        {
            _vmparent = vmparent;
            _snapparent = null;
            _index = index;

            _parentDiskName = null;
            _key = 0;
        }

        public JalderiaEsxVirtualDisk(JalderiaEsxVirtualMachineSnapshot snapparent, int index)
        {
            _vmparent = null;
            _snapparent = snapparent;
            _index = index;

            _parentDiskName = null;
            _key = 0;
        }



        #region Access/Mutation

        internal void SetInfo(string name, string label, string summary)
        {
            _diskName = name;
            _diskLabel = label;
            _diskSummary = summary;
        }

        internal void SetParentDiskInfo(string name)
        {
            _parentDiskName = name;
        }

        internal void SetDeviceKey(int key)
        {
            _key = key;
        }

        #endregion Access/Mutation



        #region Interface: IJalderiaBackupItem

        public IEnumerator<IJalderiaBackupItem> GetEnumerator()
        {
            // Yields nothing, matching ItemCount of 0, because a disk has no child backup items.
            yield break;
        }

        public IEnumerable<IJalderiaBackupItem> Items
        {
            get
            {
                JalderiaEsxEnumerable structure = new JalderiaEsxEnumerable(this);
                return structure;
            }
        }

        public int ItemCount
        {
            get
            {
                return 0;
            }
        }

        public IJalderiaBackupItem Parent
        {
            get
            {
                // The VM owner wins if both were somehow set; null is returned only when the
                // constructor was given a null owner.
                if (_vmparent != null)
                    return _vmparent;
                if (_snapparent != null)
                    return _snapparent;
                return null;
            }
        }

        public string Name
        {
            get
            {
                return _diskName;
            }
        }

        public string Text
        {
            get // TreeView Node Text
            {
                // For name "disk1", no parent and key 2000 this builds "Disk: Name{disk1},
                // NoParent, HwKey = 2000".
                string str = "Disk: Name{" + _diskName + "}";

                if (_parentDiskName == null)
                    str += ", NoParent";
                else
                    str += ", Parent{" + _parentDiskName + "}";

                str += ", HwKey = " + _key.ToString();
                return str;
            }
        }


        public object Tag
        {
            get
            {
                // Prefixes the owner's tag so disks of different owners get distinct tags; for
                // owner tag "VM1" and name "d" the result is "VM1DISKd".
                return Parent.Tag + "DISK" + _diskName;
            }
        }



        public string GetSummaryInfo()
        {
            // Same content as Text but split over newline-terminated lines.
            string str = "Disk:\n";

            str += "Name{" + _diskName + "}\n";

            if (_parentDiskName == null)
                str += "NoParent\n";
            else
                str += "Parent{" + _parentDiskName + "}\n";

            str += ", HwKey=" + _key.ToString() + "\n";
            return str;
        }
        #endregion Interface: IJalderiaBackupItem

        #region Interface: IJalderiaBackupItemEsx

        public long GetDiskSize()
        {
            // Size is kept by the owner, keyed by this disk's hardware key; 0 is returned with no
            // owner.
            if (_vmparent != null)
                return _vmparent.GetDiskSizeByHwKey(_key);
            if (_snapparent != null)
                return _snapparent.GetDiskSizeByHwKey(_key);
            return 0;
        }

        public int GetDiskUnitNumber()
        {
            if (_vmparent != null)
                return _vmparent.GetDiskUnitNumberByHwKey(_key);
            if (_snapparent != null)
                return _snapparent.GetDiskUnitNumberByHwKey(_key);
            // -1 marks that no owner was available to resolve the unit number.
            return -1;
        }

        public int GetDiskBusNumber()
        {
            int disk_controller;
            if (_vmparent != null)
            {
                // Bus number belongs to the controller, so the disk key is first mapped to its
                // controller key, then that key to the bus.
                disk_controller = this._vmparent.GetControllerKeyByDiskHwKey(this._key);
                return this._vmparent.GetBusNumberByControllerHwKey(disk_controller);
            }
            if (_snapparent != null)
            {
                disk_controller = this._snapparent.GetControllerKeyByDiskHwKey(this._key);
                return this._snapparent.GetBusNumberByControllerHwKey(disk_controller);
            }
            return -1;
        }

        public bool IsDiskIDE()
        {
            int disk_controller;
            if (_vmparent != null)
            {
                disk_controller = this._vmparent.GetControllerKeyByDiskHwKey(this._key);
                // IDE status is a property of the controller the disk is attached to, found by the
                // same two-step lookup.
                return this._vmparent.IsControllerIDEByControllerHwKey(disk_controller);
            }
            if (_snapparent != null)
            {
                disk_controller = this._snapparent.GetControllerKeyByDiskHwKey(this._key);
                return this._snapparent.IsControllerIDEByControllerHwKey(disk_controller);
            }
            return false;
        }
        #endregion Interface: IJalderiaBackupItemEsx
    }
}
