using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using Vim25Api;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostSession : IDisposable
{
    protected HostSession(EsxStandIn host)
    {
        Program.Session = new ServiceContext();
        Program.Session.Service.Url = host.Url;
        Program.Session.Service.UserName = "root";
        Program.Session.Service.Password = "vmware";
        Program.Session.Service.Connect();
    }

    public void Dispose()
    {
        Program.Session.Service.Logoff();
    }

    protected static ManagedObjectReference Vm(string name)
    {
        return Program.Session.Accessor.FindByName(null, "VirtualMachine", name);
    }
}

public class EsxOn9176 : EsxStandIn
{
    public EsxOn9176() : base(9176)
    {
    }
}

public class EsxOn9177 : EsxStandIn
{
    public EsxOn9177() : base(9177)
    {
    }
}

// The copy request gets a host of its own, so the VM it adds leaves the other tests' inventory alone.
public class SubmitTests : HostSession, IClassFixture<EsxOn9177>
{
    public SubmitTests(EsxOn9177 host) : base(host)
    {
    }

    [Fact]
    public void Submit_CopiesAndRelocates()
    {
        ManagedObjectReference ds1 = Program.Session.Accessor.FindByName(null, "Datastore", "datastore1");
        ManagedObjectReference host = Program.Session.Accessor.FindByName(null, "HostSystem", "esx01.local");
        RequestSpec spec = new RequestSpec { TargetName = "db01", SourcePath = "/vm/db01" };
        spec.PrimaryRef.type = ds1.type;
        spec.PrimaryRef.Value = ds1.Value;
        spec.SecondaryRef.type = host.type;
        spec.SecondaryRef.Value = host.Value;
        new VmwareClient("db01", "").Submit(spec);
        Assert.Equal(ds1.Value, ((ManagedObjectReference[])Program.Session.Accessor.GetProperty(Vm("db01"), "datastore"))[0].Value);
        spec.TargetName = "web01-copy";
        new VmwareClient("web01", "").Submit(spec);
        Assert.NotNull(Vm("web01-copy"));
        Assert.Equal(11, Assert.Throws<FaultException>(() => new VmwareClient("web01", "").Submit(spec)).ErrorNumber);
    }
}

public class HostTests : HostSession, IClassFixture<EsxOn9176>
{
    public HostTests(EsxOn9176 host) : base(host)
    {
    }

    [Fact]
    public void TakeSnapshot_KeepsToTheLimit()
    {
        VmOperation op = new VmOperation("web01", "nightly", new List<string> { "a", "b" }, 1) { SnapshotMemory = true, DeleteSnapshot = true };
        op.TakeSnapshot();
        op.TakeSnapshot();
        List<VirtualMachineSnapshotTree> all = SnapshotList.All(Vm("web01"));
        Assert.Single(all);
        Assert.Equal(new[] { "nightly", "a;b", op.SnapshotString() }, new[] { all[0].name, all[0].description, all[0].snapshot.Value });
        Assert.Equal(3, Assert.Throws<OperationException>(() => new VmOperation("nosuchvm", "n", new List<string>(), 0).TakeSnapshot()).ExceptionNumber);
    }

    [Fact]
    public void SnapshotHelpers_CreateAndRemove()
    {
        VirtualMachine vm = new VirtualMachine("db01", Vm("db01"));
        vm.LoadSnapshots();
        int files = vm.GetDataFileNames().Length;
        vm.CreateSnapshot("h1", "d", false, false);
        vm.CreateSnapshot("h2", "d", false, false);
        vm.CreateSnapshot("h3", "d", false, false);
        Assert.Equal(files + 3, vm.GetDataFileNames().Length);
        vm.RemoveLastSnapshot();
        // h2 is current again, so the new h3 goes under it and ends the chain LoadSnapshots follows.
        vm.CreateSnapshot("h3", "d", false, false);
        vm.LoadSnapshots();
        vm.RemoveLastSnapshot();
        Assert.DoesNotContain(SnapshotList.All(Vm("db01")), t => t.name == "h3");
        vm.RemoveSnapshot("h2");
        vm.RemoveSnapshot("h1");
        Assert.Null(Program.Session.Accessor.GetProperty(Vm("db01"), "snapshot"));
        Assert.Equal(files, vm.GetDataFileNames().Length);
        Assert.Equal(2, vm.GetFilteredDiskPairs(new List<string>()).Length);
    }

    [Fact]
    public void Power_OffAndOn()
    {
        VirtualMachine vm = new VirtualMachine("db01", Vm("db01"));
        vm.PowerOff();
        Assert.Equal(0, vm.GetPowerState());
        vm.PowerOn();
        Assert.Equal(1, vm.GetPowerState());
        // A suspended machine refuses the guest shutdown; the forced power-off still runs.
        Program.Session.Service.GetService().SuspendVM_Task(Vm("db01"));
        vm.PowerOff();
        Assert.Equal(0, vm.GetPowerState());
    }

    [Fact]
    public void DatastoreUrl_ReachesTheFile()
    {
        string url = DatastoreUrlBuilder.BuildDatastoreUrl("[datastore1] web01/web01.vmx", "ha-datacenter");
        Assert.EndsWith("/folder/web01/web01.vmx?dcPath=ha-datacenter&dsName=datastore1", url);
        using (WebClient client = new WebClient { Credentials = new NetworkCredential("root", "vmware") })
        {
            Assert.Contains("displayName", client.DownloadString(url));
        }
    }

    [Fact]
    public void Reports_FindNoObjectsOfTheHiddenType()
    {
        File.Delete(IniFile.iniFilePath);
        new InventoryReporter().WriteVmDiskReport();
        new InventoryReporter().WriteSnapshotReport();
        Assert.False(File.Exists(IniFile.iniFilePath));
    }

    [Fact]
    public void Transfers_StopAtTheHiddenHttpMethod()
    {
        string folder = Program.Session.Service.ServiceUrl.Replace("/sdk/vimService.wsdl", "/folder");
        WebException e = Assert.Throws<WebException>(() => new HttpTransfer().ResumeDownload(folder + "/web01/web01.vmx?dsName=datastore1", Path.GetTempFileName() + ".vmx"));
        Assert.Equal(HttpStatusCode.NotImplemented, ((HttpWebResponse)e.Response).StatusCode);
        Assert.Equal(12, Assert.Throws<FaultException>(() => FileTransfer.UploadFiles(new[] { Path.GetTempFileName() }, "datastore1", "web01", "ha-datacenter", false)).ErrorNumber);
    }
}
