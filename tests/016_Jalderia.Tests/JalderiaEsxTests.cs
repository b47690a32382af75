using System;
using System.Linq;
using System.Net;
using System.Web.Services.Protocols;
using Jalderia.Agent.Common;
using Jalderia.VmwareEsx;
using Vim25Api;
using Xunit;

/// <summary>Each test gets a fresh ESX stand-in (stubs/EsxServer) on 127.0.0.1:9163.</summary>
public class JalderiaEsxTests : IDisposable
{
    const string Server = "127.0.0.1:9163";
    readonly EsxStandIn standIn = new EsxStandIn(9163);
    readonly JalderiaEsxServer esx;

    public JalderiaEsxTests()
    {
        esx = new JalderiaEsxServer(new JalderiaEsxServerParams(Server, "root", "vmware"));
        esx.EnumerateEsxObjects();
    }

    public void Dispose()
    {
        standIn.Dispose();
    }

    static JalderiaEsxServer Fresh()
    {
        JalderiaEsxServer server = new JalderiaEsxServer(new JalderiaEsxServerParams(Server, "root", "vmware"));
        server.EnumerateEsxObjects();
        return server;
    }

    [Fact]
    public void ConnectsWrapsAndLogsOut()
    {
        Assert.Equal("HostAgent", esx.GetAppType());
        esx.Disconnect();
        Assert.Throws<SoapException>(() => new JalderiaEsxServer(new JalderiaEsxServerParams(Server, "root", "wrong")));

        VimService service = new VimService { Url = "https://" + Server + "/sdk", CookieContainer = new CookieContainer() };
        ServiceContent sc = service.RetrieveServiceContent(new ManagedObjectReference { type = "ServiceInstance", Value = "ServiceInstance" });
        service.Login(sc.sessionManager, "root", "vmware", null);
        JalderiaEsxServer wrapped = new JalderiaEsxServer(service, sc);
        wrapped.EnumerateEsxObjects();
        Assert.Equal(2, wrapped.NumberOfVMs());
        wrapped.Disconnect();
        Assert.Throws<SoapException>(() => JalderiaEsxManagedObject.GetDynamicProperty(service, sc.propertyCollector, sc.rootFolder, "name"));
    }

    [Fact]
    public void ListsInventoryTreeAndFindsItems()
    {
        Assert.Equal(new[] { "web01", "db01" }, esx.Items.Select(i => i.Name));
        JalderiaEsxVirtualMachine vm = esx.FindVirtualMachineByName("web01");
        IJalderiaBackupItem disk = vm.Items.Single();
        Assert.Equal("[datastore1] web01/web01.vmdk", disk.Name);
        Assert.Same(vm, disk.Parent);
        Assert.Same(esx, vm.Parent);
        Assert.Same(disk, esx.FindDiskByName("[datastore1] web01/web01.vmdk"));
        Assert.Same(vm, esx.FindMachineByDiskName(disk.Name));
        Assert.Same(vm, esx.FindMachineByHandleName("vm-1"));
        Assert.Null(esx.FindVirtualMachineByName("nope"));
        Assert.Contains("PoweredOn, MOR vm-1", vm.Text);
    }

    [Fact]
    public void SnapshotsByDiskNameAndDeletesIt()
    {
        const string live = "[datastore1] web01/web01.vmdk";
        string snapDisk = esx.CreateSnapshitAndGetDiskName(live, "backup");
        JalderiaEsxVirtualMachine vm = esx.FindVirtualMachineByName("web01");
        Assert.Same(vm.FindSnapshotByName("backup"), esx.FindDiskByName(snapDisk).Parent);
        Assert.Equal(snapDisk, esx.CreateSnapshitAndGetDiskName(snapDisk, "again"));
        Assert.False(esx.DeleteSnapshotByDiskName(vm.GetCurrentConfigDisk(0).Name));
        Assert.True(esx.DeleteSnapshotByDiskName(snapDisk));
        Assert.Equal(1, Fresh().FindVirtualMachineByName("web01").ItemCount);
    }

    [Fact]
    public void RunsVmOperations()
    {
        JalderiaEsxVirtualMachine vm = esx.FindVirtualMachineByName("web01");
        Assert.True(vm.CreateSnapshot("s1", "test"));
        Assert.True(vm.CreateSnapshot("s2", "test"));
        vm.RefreshVMAfterSnapshot("s2");
        JalderiaEsxVirtualMachineSnapshot snap = vm.FindSnapshotByName("s1");
        Assert.True(vm.RevertToSnapshot(snap));
        Assert.True(vm.FindSnapshotByName("s2").DeleteSnapshot());
        Assert.True(snap.DeleteSnapshot());
        Assert.False(vm.IsCBTEnabled());
        Assert.True(vm.EnableCBT());
        Assert.True(Fresh().FindVirtualMachineByName("web01").IsCBTEnabled());
        Assert.True(vm.IsVMPowerOn());
        Assert.Equal(new[] { "Resources", "ha-datacenter", "esx01.local" }, new[] { vm.GetResourcePoolName(0), vm.GetDatacenterName(), vm.GetComputerNameE() });
        Assert.False(vm.DeleteVM());
    }

    [Fact]
    public void RefreshAfterSnapshotKeepsNestedSnapshotsOnce()
    {
        JalderiaEsxVirtualMachine vm = esx.FindVirtualMachineByName("web01");
        Assert.True(vm.CreateSnapshot("s1", "test"));
        // the stand-in's change versions are times to the second
        System.Threading.Thread.Sleep(1100);
        Assert.True(vm.CreateSnapshot("s2", "test"));
        vm = Fresh().FindVirtualMachineByName("web01");
        Assert.True(vm.CreateSnapshot("s3", "test"));
        vm.RefreshVMAfterSnapshot("s3");
        Assert.Single(vm.FindSnapshotByName("s1").Items.OfType<JalderiaEsxVirtualMachineSnapshot>());
        Assert.Equal("s3", Assert.Single(vm.FindSnapshotByName("s2").Items.OfType<JalderiaEsxVirtualMachineSnapshot>()).Name);
    }

    [Theory]
    [InlineData("unregister")]
    [InlineData("unregister and destroy")]
    [InlineData("destroy")]
    public void RemovesVm(string how)
    {
        JalderiaEsxVirtualMachine vm = esx.FindVirtualMachineByName("db01");
        Assert.True(how == "unregister" ? vm.UnregisterVM() : how == "destroy" ? vm.DeleteVM() : vm.UnregisterVM2());
        Assert.Equal(new[] { "web01" }, Fresh().Items.Select(i => i.Name));
    }

    [Fact]
    public void ReadsChangedAreasAndDiskGeometry()
    {
        JalderiaEsxVirtualMachine vm = esx.FindVirtualMachineByName("web01");
        vm.EnableCBT();
        JalderiaEsxVirtualDisk disk = esx.FindDiskByName(esx.CreateSnapshitAndGetDiskName(vm.GetCurrentConfigDisk(0).Name, "cbt"));
        JalderiaEsxVirtualMachineSnapshot snap = vm.FindSnapshotByName("cbt");
        Assert.True(snap.RetriveCBTChanges(disk._key, 0, "*"));
        Assert.Equal(new long[] { 64, 0, 0 }, new long[] { disk.GetDiskSize(), disk.GetDiskUnitNumber(), disk.GetDiskBusNumber() });
        Assert.False(disk.IsDiskIDE());
    }

    [Fact]
    public void CreatesVmsAndVirtualDisk()
    {
        // The stand-in's first new VM id must not be one of its inventory's (db01 stays).
        Assert.True(esx.CreateNewVM("ha-datacenter", null, "vm-a", "datastore1", 1024, "t", 256, 1, "otherGuest", null));
        Assert.True(esx.CreateVirtualDiskFromScratch("[datastore1] new/new.vmdk", "lsiLogic", "thin", 1024));
        Assert.False(esx.CreateVirtualDiskFromScratch("[datastore1] new/new.vmdk", "lsiLogic", "thin", 1024));
        Assert.True(esx.CreateNewVMEx("nope", null, "vm-b", null, new[] { 1024, 2048 }, "t", 256, 1, "otherGuest", "Resources"));
        Assert.False(esx.CreateNewVM("ha-datacenter", "no-such-host", "vm-c", "datastore1", 1024, "t", 256, 1, "otherGuest", null));
        foreach (JalderiaEsxServer.EsxDiskControllerType type in Enum.GetValues(typeof(JalderiaEsxServer.EsxDiskControllerType)))
        {
            Assert.True(esx.CreateNewVMEx2("ha-datacenter", "esx01.local", type.ToString(), "datastore1", type, Enumerable.Repeat(1024, type == JalderiaEsxServer.EsxDiskControllerType.EsxIDE ? 3 : 31).ToArray(), "t", 256, 1, "otherGuest", null));
        }
        esx.EnumerateEsxObjects(true);
        Assert.Equal(9, esx.NumberOfVMs());
        Assert.NotNull(Fresh().FindVirtualMachineByName("db01"));
        JalderiaEsxVirtualDisk ide = esx.FindVirtualMachineByName("EsxIDE").GetCurrentConfigDisk(1);
        Assert.True(ide.IsDiskIDE());
        Assert.Equal(new long[] { 1024 * 1024, 0, 1 }, new long[] { ide.GetDiskSize(), ide.GetDiskUnitNumber(), ide.GetDiskBusNumber() });
        // each disk is found by its key, which no other device of the VM shares
        foreach (string name in new[] { "vm-a", "vm-b" }.Concat(Enum.GetNames(typeof(JalderiaEsxServer.EsxDiskControllerType))))
        {
            JalderiaEsxVirtualMachine vm = esx.FindVirtualMachineByName(name);
            Assert.All(Enumerable.Range(0, vm.GetNumberDisksInCurrentConfig()), i => Assert.NotEqual(0, vm.GetCurrentConfigDisk(i).GetDiskSize()));
        }
        // the 16th and 31st SCSI disks are on the second and third controllers, buses 1 and 2
        foreach (string name in new[] { "EsxBusLogic", "EsxParaVirtual", "EsxLSILogic", "EsxLSILogicSAS" })
            Assert.Equal(new[] { 0, 1, 2 }, new[] { 0, 15, 30 }.Select(i => esx.FindVirtualMachineByName(name).GetCurrentConfigDisk(i).GetDiskBusNumber()));
    }
}
