using Vim25Api;

/// <summary>Where a copy, restore or relocation of a VM goes.</summary>
public sealed class RequestSpec
{
    public string TargetName { get; set; }

    public string PrimaryName { get; set; }

    public ManagedObjectReference PrimaryRef { get; } = new ManagedObjectReference();

    public string SecondaryName { get; set; }

    public ManagedObjectReference SecondaryRef { get; } = new ManagedObjectReference();

    public string SourcePath { get; set; }
}

/// <summary>
/// Submits a request for one VM: with a target name other than the VM's own, the VM is copied
/// (from the named snapshot when there is one, which restores that state) to a new VM of that
/// name in the same folder; otherwise it is relocated. PrimaryRef is the datastore and
/// SecondaryRef the host the result goes to.
/// </summary>
public sealed class VmwareClient
{
    private readonly string vmName;
    private readonly string snapshotName;

    public VmwareClient(string vmName, string snapshotName)
    {
        this.vmName = vmName;
        this.snapshotName = snapshotName;
    }

    public void Submit(RequestSpec spec)
    {
        ReportLog.LogMessage(spec.SourcePath + "|" + spec.TargetName + "|" + spec.PrimaryName + "|" + spec.SecondaryName);
        ManagedObjectReference vm = Program.Session.Accessor.FindByName(null, "VirtualMachine", vmName);
        if (vm == null)
        {
            throw new FaultException(3, vmName);
        }
        VirtualMachineRelocateSpec location = new VirtualMachineRelocateSpec { datastore = spec.PrimaryRef, host = spec.SecondaryRef };
        VimService service = Program.Session.Service.GetService();
        ManagedObjectReference task;
        if (string.IsNullOrEmpty(spec.TargetName) || spec.TargetName == vmName)
        {
            task = service.RelocateVM_Task(vm, location, VirtualMachineMovePriority.defaultPriority, false);
        }
        else
        {
            VirtualMachineCloneSpec clone = new VirtualMachineCloneSpec { location = location };
            foreach (VirtualMachineSnapshotTree tree in SnapshotList.All(vm))
            {
                if (tree.name == snapshotName)
                {
                    clone.snapshot = tree.snapshot;
                }
            }
            task = service.CloneVM_Task(vm, (ManagedObjectReference)Program.Session.Accessor.GetProperty(vm, "parent"), spec.TargetName, clone);
        }
        try
        {
            SnapshotList.WaitForTask(task);
        }
        catch (System.Exception e)
        {
            throw new FaultException(11, e.Message);
        }
    }
}
