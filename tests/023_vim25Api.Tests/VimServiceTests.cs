using System.Collections;
using System.Linq;
using System.Web.Services.Protocols;
using AppUtil;
using Vim25Api;
using Xunit;

public class VimServiceTests : IClassFixture<VimServiceTests.Server>
{
    public class Server : EsxStandIn { public Server() : base(9101) { } }

    private readonly ExtendedAppUtil _cb;

    public VimServiceTests(Server server)
    {
        _cb = ExtendedAppUtil.initialize("test", new[] { "--url", server.Url, "--username", "root", "--password", "vmware" });
        _cb.connect();
    }

    [Fact]
    public void LogsInAndWalksInventoryWithTraversalSpec()
    {
        ServiceContent sc = _cb.getServiceConnectionV25().ServiceContent;
        TraversalSpec dcToDs = new TraversalSpec { name = "dcToDs", type = "Datacenter", path = "datastore" };
        TraversalSpec folders = new TraversalSpec { name = "folders", type = "Folder", path = "childEntity",
            selectSet = new SelectionSpec[] { new SelectionSpec { name = "folders" }, dcToDs } };
        PropertyFilterSpec spec = new PropertyFilterSpec {
            propSet = new[] { new PropertySpec { type = "Datastore", pathSet = new[] { "summary.type" } } },
            objectSet = new[] { new ObjectSpec { obj = sc.rootFolder, selectSet = new SelectionSpec[] { folders } } } };
        ObjectContent[] ocs = _cb.getServiceConnectionV25().Service.RetrieveProperties(sc.propertyCollector, new[] { spec });
        Assert.Equal(new[] { "NFS", "VMFS" }, ocs.Select(oc => (string)oc.propSet[0].val).OrderBy(t => t));
        ArrayList vms = _cb.getServiceUtilV25().GetDecendentMoRefs(null, "VirtualMachine");
        Assert.Equal(new[] { "vm-1", "vm-2" }, vms.Cast<object[]>().Select(v => ((ManagedObjectReference)v[0]).Value));
    }

    [Fact]
    public void RunsSnapshotTaskToCompletion()
    {
        ServiceUtilV25 util = _cb.getServiceUtilV25();
        ManagedObjectReference vm = util.GetDecendentMoRef(null, "VirtualMachine", "db01");
        ManagedObjectReference task = _cb.getServiceConnectionV25().Service.CreateSnapshot_Task(vm, "t1", "", false, false);
        Assert.Equal("SUCCESS", util.WaitForTask(task));
        VirtualMachineSnapshotInfo info = (VirtualMachineSnapshotInfo)util.GetDynamicProperty(vm, "snapshot");
        Assert.Equal("t1", info.rootSnapshotList[0].name);
    }
}
