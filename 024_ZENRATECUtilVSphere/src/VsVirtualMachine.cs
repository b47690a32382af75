/*
 * Base wrapper for a virtual machine. Configuration, runtime, resource pool and folder are loaded
 * on demand by the subclass's Get methods and cached in the protected fields. Power and unregister
 * operations call the service through _vsUtil and wait for the result. Snapshot helpers walk the
 * machine's snapshot tree depth-first through _LoopSnapshots to find, create, remove or revert
 * snapshots. Clearing a cache field forces the next property read to fetch it again, which
 * WaitPowerOff relies on.
 */
using System.Collections.Generic;
using System.Threading;
using Vim25Api;
using System;
using System.Windows.Forms;


namespace ZENRATEC.Util.VSphere
{
    public abstract class VsVirtualMachine : VsObject
    {
        /// <summary>
        /// Each cache field stays null until its loader runs. Setting one back to null makes the
        /// next read fetch it again.
        /// </summary>
        protected string _vmxPath = null;
        protected VirtualMachineRuntimeInfo _runtime = null;
        protected VsHostSystem _hostSystem = null;
        protected VsResourcePool _resourcePool = null;
        protected string _vmName = null;
        protected VsFolder _vmFolder = null;

        public bool IsConnected
        {
            get 
            {
                // IsConnected, PowerState, IsPowerOn and HostSystem all share the cached _runtime,
                // so they reflect the moment it was last fetched.
                if (_runtime == null) { GetRuntime(); }
                return (_runtime.connectionState == VirtualMachineConnectionState.connected);
            }
        }

        public VsFolder VmFolder
        {
            get
            {
                if (_vmFolder == null) { GetVmFolder(); }
                return _vmFolder;
            }
        }

        public string VmxPath
        {
            get
            {
                // VmxPath and VmName are both filled by GetVmConfig, so one fetch serves both.
                if (_vmxPath == null) { GetVmConfig(); }
                return _vmxPath; 
            }
        }

        public string VmName
        {
            get 
            {
                if (_vmName == null) { GetVmConfig(); }
                return _vmName; 
            }
        }


        public VsResourcePool ResourcePool
        {
            get
            {
                if (_resourcePool == null) { GetResourcePool(); }
                return _resourcePool; 
            }
        }

        public VirtualMachinePowerState PowerState
        {
            get
            {
                if (_runtime == null) { GetRuntime(); }
                return _runtime.powerState;
            }
        }

        public bool IsPowerOn
        {
            get
            {
                if (_runtime == null) { GetRuntime(); }
                return _runtime.powerState == VirtualMachinePowerState.poweredOn;
            }
        }

        public VsHostSystem HostSystem
        {
            get
            {
                // The fetch is triggered only by a missing _runtime. A null _hostSystem with a
                // cached _runtime is returned as is.
                if (_runtime == null) { GetRuntime(); }
                return _hostSystem;
            }
        }

        /// <summary>
        /// Polls every 500 ms until the machine is off or the timeout passes. The default of 30 s
        /// gives 300,000,000 ticks, or about 60 polls. Exceptions are written to the console, and
        /// the result comes from a fresh power-state read.
        /// </summary>
        public bool WaitPowerOff(long timeoutInSecond = 30)
        {
            try
            {
                long timeoutTicks = timeoutInSecond * TimeSpan.TicksPerSecond;
                long ts = DateTime.Now.Ticks;
                while (IsPowerOn && ((DateTime.Now.Ticks - ts) < timeoutTicks))
                {
                    // Processes pending Windows Forms messages so a UI thread stays responsive
                    // during the wait.
                    Application.DoEvents();
                    Thread.Sleep(500);
                    // Dropping the cache makes the next IsPowerOn in the loop condition fetch the
                    // current state.
                    _runtime = null;
                }
            }
            catch (Exception ae)
            {
                Console.WriteLine(ae.StackTrace);
            }
            return !IsPowerOn;
        }

        public bool PowerOff()
        {
            ManagedObjectReference taskmor = _vsUtil.VimSvc.PowerOffVM_Task(this.VimMor);
            // The power-off task must succeed and the machine must also be seen off before the
            // timeout.
            return _vsUtil.WaitTask(taskmor) && WaitPowerOff();
        }

        public bool Shutdown()
        {
            // The guest shutdown request returns without waiting for the shutdown, so completion
            // is detected by polling the power state.
            _vsUtil.VimSvc.ShutdownGuest(this.VimMor);
            return WaitPowerOff();
        }

        public void Unregister()
        {
            _vsUtil.VimSvc.UnregisterVM(this.VimMor);
        }

        /// <summary>
        /// A powered-on machine is first shut down from the guest. If that fails or throws, a hard
        /// power-off is tried only when isForcePowerOff is true. Otherwise false is returned and
        /// the machine stays registered. Any other exception also gives false.
        /// </summary>
        public bool Unregister(bool isForcePowerOff)
        {
            try
            {
                if (IsPowerOn)
                {
                    bool isShutdown;
                    try
                    {
                        isShutdown = Shutdown();
                    }
                    catch
                    {
                        isShutdown = false;
                    }
                    if (!isShutdown)
                    {
                        if (!isForcePowerOff)
                            return false;
                        if (!PowerOff())
                            return false;
                    }
                }
                Unregister();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public delegate void VmSnapLooper(VirtualMachineSnapshotTree vmSnapTree);

        /// <summary>
        /// Visits each snapshot before its children, depth-first, in list order. A null list ends
        /// that branch.
        /// </summary>
        protected void _LoopSnapshots(VirtualMachineSnapshotTree[] snapshotTrees, VmSnapLooper vmSnapLooper)
        {
            if (snapshotTrees == null) { return; }
            foreach (VirtualMachineSnapshotTree snapshotTree in snapshotTrees)
            {
                vmSnapLooper(snapshotTree);
                _LoopSnapshots(snapshotTree.childSnapshotList, vmSnapLooper);
            }
        }

        public List<ManagedObjectReference> GetAllSnapshots()
        {
            List<ManagedObjectReference> allSnapshots = new List<ManagedObjectReference>();
            VirtualMachineSnapshotInfo snapInfo = (VirtualMachineSnapshotInfo)_vsUtil.GetDynamicProperty(this.VimMor, "snapshot");
            // With no snapshot info an empty list is returned, while GetSnapshots returns null in
            // the same case.
            if (snapInfo == null) { return allSnapshots; }

            _LoopSnapshots(snapInfo.rootSnapshotList, vmSnapTree => allSnapshots.Add(vmSnapTree.snapshot));
            return allSnapshots;
        }

        /// <summary>
        /// Collects every snapshot whose name matches exactly, including matches nested under other
        /// snapshots.
        /// </summary>
        public List<ManagedObjectReference> GetSnapshots(string snapshotName)
        {
            List<ManagedObjectReference> allSnapshots = new List<ManagedObjectReference>();
            VirtualMachineSnapshotInfo snapInfo = (VirtualMachineSnapshotInfo)_vsUtil.GetDynamicProperty(this.VimMor, "snapshot");
            if (snapInfo == null) { return null; }

            _LoopSnapshots(snapInfo.rootSnapshotList,
                           vmSnapTree =>
                           {
                               if (vmSnapTree.name.Equals(snapshotName))
                                   allSnapshots.Add(vmSnapTree.snapshot);
                           });
            return allSnapshots;
        }

        /// <summary>
        /// Returns the matching snapshot with the latest createTime. Because only a strictly later
        /// time replaces the choice, ties keep the first snapshot visited. Returns null when no
        /// name matches.
        /// </summary>
        public ManagedObjectReference GetLatestSnapshot(string snapshotName)
        {
            VirtualMachineSnapshotInfo snapInfo = (VirtualMachineSnapshotInfo)_vsUtil.GetDynamicProperty(this.VimMor, "snapshot");
            if (snapInfo == null) { return null; }

            DateTime theLatestTime = DateTime.MinValue;
            ManagedObjectReference snapshotMor = null;
            _LoopSnapshots(snapInfo.rootSnapshotList,
                           vmSnapTree =>
                           {
                               if (vmSnapTree.name.Equals(snapshotName))
                                   if (theLatestTime.CompareTo(vmSnapTree.createTime) < 0)
                                   {
                                       theLatestTime = vmSnapTree.createTime;
                                       snapshotMor = vmSnapTree.snapshot;
                                   }
                           });
            return snapshotMor;
        }

        public ManagedObjectReference CreateSnapshot(string snapshotName, string description, bool memory, bool quiesce)
        {
            ManagedObjectReference taskmor = _vsUtil.VimSvc.CreateSnapshot_Task(this.VimMor, snapshotName, description, memory, quiesce);
            // Returns the new snapshot's reference, or null if the task did not succeed.
            return (ManagedObjectReference)_vsUtil.WaitForTaskDoneWithReturnObject(taskmor);
        }

        /// <summary>
        /// Removes snapshots one at a time and stops at the first failure. Snapshots removed before
        /// that stay removed. Returns true when none match.
        /// </summary>
        public bool RemoveSnapshots(string snapshotName)
        {
            List<ManagedObjectReference> allSnapshots = GetSnapshots(snapshotName);
            if (allSnapshots != null)
            {
                foreach (ManagedObjectReference snapmor in allSnapshots)
                {
                    if (!RemoveSnapshot(snapmor))
                        return false;
                }
            }
            return true;
        }

        public bool RemoveSnapshot(ManagedObjectReference snapshotMor)
        {
            // The removeChildren flag is false, so snapshots below this one are kept.
            ManagedObjectReference taskmor = _vsUtil.VimSvc.RemoveSnapshot_Task(snapshotMor, false, false, false);
            return _vsUtil.WaitForTaskDone(taskmor);
        }

        /// <summary>
        /// When several snapshots share the name, the newest one is the revert target.
        /// </summary>
        public bool RevertToSnapshot(string snapshotName, bool suppressPowerOn)
        {
            ManagedObjectReference snapMor = GetLatestSnapshot(snapshotName);
            return RevertToSnapshot(snapMor, suppressPowerOn);
        }

        public bool RevertToSnapshot(ManagedObjectReference snapshotMor, bool suppressPowerOn)
        {
            ManagedObjectReference taskmor = _vsUtil.VimSvc.RevertToSnapshot_Task(snapshotMor, null, suppressPowerOn, false);
            return _vsUtil.WaitForTaskDone(taskmor);
        }

        public void RefreshStorageInfo()
        {
            _vsUtil.VimSvc.RefreshStorageInfo(base._vimMor);
        }


        public abstract bool GetVmConfig();
        public abstract bool GetResourcePool();
        public abstract bool GetRuntime();
        public abstract bool GetVmFolder();
        protected VsVirtualMachine(VsUtil vsUtil, ManagedObjectReference vimMor) : base(vsUtil, vimMor)
        {
           
        }
    }
}
