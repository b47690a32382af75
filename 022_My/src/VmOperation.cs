using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Vim25Api;

/// <summary>
/// Takes one snapshot of a VM found by name. Templates can be skipped; earlier snapshots of the
/// same name can be removed first (DeleteSnapshot); unless all snapshots are kept, the newest are
/// removed until the VM holds fewer than the limit (a limit of 0 removes none). The VM's
/// parameters become the snapshot's description.
/// </summary>
public sealed class VmOperation
{
    private readonly string vmName;
    private readonly string snapshotName;
    private readonly List<string> parameters;
    private readonly int snapshotLimit;
    private ManagedObjectReference vmRef;

    public bool SnapshotMemory { get; set; }

    public bool SnapshotQuiesce { get; set; }

    public bool DeleteSnapshot { get; set; }

    public bool KeepAllSnapshots { get; set; }

    public bool SkipIfVMIsTemplate { get; set; }

    public VmOperation(string vmName, string snapshotName, List<string> parameters, int snapshotLimit)
    {
        this.vmName = vmName;
        this.snapshotName = snapshotName;
        this.parameters = parameters;
        this.snapshotLimit = snapshotLimit;
    }

    public void TakeSnapshot()
    {
        ManagedObjectReference mor = Program.Session.Accessor.FindByName(null, "VirtualMachine", vmName);
        if (mor == null)
        {
            throw new OperationException(3, vmName);
        }
        if (SkipIfVMIsTemplate && true.Equals(Program.Session.Accessor.GetProperty(mor, "config.template")))
        {
            return;
        }
        VirtualMachine vm = new VirtualMachine(vmName, mor);
        vm.LoadSnapshots();
        if (DeleteSnapshot)
        {
            vm.RemoveSnapshot(snapshotName);
        }
        if (!KeepAllSnapshots && snapshotLimit > 0)
        {
            for (int count = SnapshotList.All(mor).Count; count >= snapshotLimit; count--)
            {
                vm.RemoveLastSnapshot();
            }
        }
        vm.CreateSnapshot(snapshotName, string.Join(";", parameters), SnapshotMemory, SnapshotQuiesce);
        vmRef = mor;
    }

    /// <summary>The reference of the VM's current snapshot after TakeSnapshot; empty for a skipped template.</summary>
    public string SnapshotString()
    {
        if (vmRef == null)
        {
            return string.Empty;
        }
        return ((ManagedObjectReference)Program.Session.Accessor.GetProperty(vmRef, "snapshot.currentSnapshot")).Value;
    }
}

/// <summary>A VM's snapshots in a list; removing or creating a node does it on the host and waits for the task.</summary>
public sealed class SnapshotList : ArrayList
{
    public void AddTree(VirtualMachineSnapshotTree tree)
    {
        Add(new SnapshotNode(tree.name, tree.snapshot));
    }

    public void RemoveNode(SnapshotNode node)
    {
        WaitForTask(Program.Session.Service.GetService().RemoveSnapshot_Task(node.GetReference(), false, true, true));
        Remove(node);
    }

    public void CreateSnapshot(ManagedObjectReference vm, string name, string description, bool memory, bool quiesce)
    {
        object snapshot = WaitForTask(Program.Session.Service.GetService().CreateSnapshot_Task(vm, name, description, memory, quiesce));
        Add(new SnapshotNode(name, (ManagedObjectReference)snapshot));
    }

    /// <summary>Every snapshot of the VM, each tree before its children.</summary>
    public static List<VirtualMachineSnapshotTree> All(ManagedObjectReference vm)
    {
        List<VirtualMachineSnapshotTree> all = new List<VirtualMachineSnapshotTree>();
        VirtualMachineSnapshotInfo info = (VirtualMachineSnapshotInfo)Program.Session.Accessor.GetProperty(vm, "snapshot");
        Queue<VirtualMachineSnapshotTree[]> pending = new Queue<VirtualMachineSnapshotTree[]>();
        pending.Enqueue(info != null ? info.rootSnapshotList : null);
        while (pending.Count > 0)
        {
            foreach (VirtualMachineSnapshotTree tree in pending.Dequeue() ?? new VirtualMachineSnapshotTree[0])
            {
                all.Add(tree);
                pending.Enqueue(tree.childSnapshotList);
            }
        }
        return all;
    }

    /// <summary>Polls the task until it ends; gives its result, or throws its error message.</summary>
    public static object WaitForTask(ManagedObjectReference task)
    {
        TaskInfo info = (TaskInfo)Program.Session.Accessor.GetProperty(task, "info");
        while (info.state == TaskInfoState.queued || info.state == TaskInfoState.running)
        {
            Thread.Sleep(500);
            info = (TaskInfo)Program.Session.Accessor.GetProperty(task, "info");
        }
        if (info.state == TaskInfoState.error)
        {
            throw new System.Exception(info.error != null ? info.error.localizedMessage : task.Value);
        }
        return info.result;
    }
}

public sealed class SnapshotNode
{
    private readonly string name;
    private readonly ManagedObjectReference snapshot;

    public SnapshotNode(string name, ManagedObjectReference snapshot)
    {
        this.name = name;
        this.snapshot = snapshot;
    }

    public string GetName()
    {
        return name;
    }

    public ManagedObjectReference GetReference()
    {
        return snapshot;
    }
}
