using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Vim25Api;
using Xunit;
using ZENRATEC.Util.VSphere;

public class VCenterStandIn : EsxStandIn
{
    public VCenterStandIn() : base(9196, "vcenter") { }
}

public class VsUtilTests : IClassFixture<VCenterStandIn>
{
    readonly string url;
    readonly VsUtil util;

    public VsUtilTests(VCenterStandIn esx)
    {
        url = esx.Url;
        util = VsUtil.CreateInstance(url, "root", "vmware");
    }

    VsHostSystem Host { get { return util.GetHostSystemList().Single(); } }
    VsDatastore Ds(string name) { return util.GetDatastoreList().Single(d => d.Name == name); }
    VsVirtualMachine Vm(string name) { return Ds(name == "web01" ? "datastore1" : "nfs1").ConnectedVirtualMachineList.Single(v => v.VmName == name); }

    [Fact]
    public void ConnectsByPasswordAndBySessionCookie()
    {
        Assert.Equal("VirtualCenter", util.ApiType);
        Assert.True(util.IsLivingSession);
        Cookie cookie = util.VimSvc.CookieContainer.GetCookies(new Uri(url))[0];
        Assert.True(VsUtil.CreateInstance(url, cookie).IsLivingSession);
        Assert.Null(VsUtil.CreateInstance(url, "root", "wrong"));
    }

    [Fact]
    public void UnknownApiVersionRefused()
    {
        // The same stand-in, reporting a vCenter version no handler is written for.
        string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/EsxServer/"));
        string inventory = Path.GetTempFileName();
        File.WriteAllText(inventory, File.ReadAllText(stubs + "inventory.json").Replace("\"7.0.3.0\"", "\"3.5.0\""));
        Process old = Process.Start(new ProcessStartInfo("python3", stubs + "esx_server.py 9197 /tmp/esx-stand-in/cert.pem /tmp/esx-stand-in/key.pem --role vcenter --inventory " + inventory) { UseShellExecute = false });
        try
        {
            for (int i = 0; i < 50; i++)
                try { new System.Net.Sockets.TcpClient("127.0.0.1", 9197).Close(); break; } catch { System.Threading.Thread.Sleep(200); }
            Assert.Null(VsUtil.CreateInstance("https://127.0.0.1:9197/sdk", "root", "vmware"));
        }
        finally { old.Kill(); }
    }

    [Fact]
    public void ListsInventory()
    {
        Assert.Equal("ha-datacenter", util.GetDataCenter().Single().Name);
        Assert.Equal("esx01.local", Host.Name);
        Assert.Equal(new[] { "datastore1", "nfs1" }, util.GetDatastoreList().Select(d => d.Name).OrderBy(n => n));
    }

    [Fact]
    public void HostStorage()
    {
        VsHostSystem host = Host;
        Assert.Equal("vmhba64", host.IscsiHbaList.Single().device);
        Assert.Equal("vmhba2", host.FcHbaList.Single().device);
        VsRemoteVMFS lun = host.GetRemoteIscsiByNaa("naa.6001405a0000000000000000000000a1").Single();
        Assert.Equal("127.0.0.1", lun.RemoteHost);

        int targets = host.IscsiHbaList.Single().configuredStaticTarget.Length;
        host.AddInternetScsiStaticTargets("127.0.0.1", 3260, "iqn.2004-04.com.example:t9", host.FirstIscsiHba.iScsiName);
        Assert.Equal(targets + 1, Host.IscsiHbaList.Single().configuredStaticTarget.Length);
        host.RemoveInternetScsiStaticTargets(Host.FirstIscsiHba, "127.0.0.1", "iqn.2004-04.com.example:t9");
        Assert.Equal(targets, Host.IscsiHbaList.Single().configuredStaticTarget.Length);
        host.RescanFirstIscsiHba();
        host.RescanVmfs();

        host.UnmountVmfsVolume(Ds("datastore1"));
        Assert.False(Ds("datastore1").IsMounted);
        host.MountVmfsVolume(Ds("datastore1"));
        Assert.True(Ds("datastore1").IsMounted);

        Assert.NotNull(host.CreateIscsiDatastore("vmfs2", "iqn.2004-04.com.example:storage:iscsi.lun1"));
        host.RemoveDatastore(Ds("vmfs2"));
        Assert.NotNull(host.CreateNfsDatastore("nfs2", "127.0.0.1", "/export/nfs2"));
        host.RemoveDatastore(Ds("nfs2"));
        Assert.DoesNotContain(util.GetDatastoreList(), d => d.Name == "nfs2");
    }

    [Fact]
    public void DatastoreInformation()
    {
        VsDatastore ds = Ds("nfs1");
        Assert.Equal(VsUtil.DsType.NFS, ds.Type);
        Assert.Equal("/export/nfs1", ((VsRemoteNfs)ds.RemoteNasList.Single()).RemotePath);
        Assert.Equal("db01", ds.ConnectedVirtualMachineList.Single().VmName);
        Assert.Equal(6, Ds("datastore1").VmfsMajorVersion);
        Assert.True(ds.TotalCapacity > 0);
    }

    [Fact]
    public void BrowserSearchesDatastoreFolders()
    {
        VsHostDatastoreBrowser browser = Ds("nfs1").Browser;
        Assert.Equal(new[] { "db01", "iso" }, browser.SearchDatastore_Task("[nfs1]"));
        browser.SearchDatastoreSubFolders_Task("[nfs1]");
    }

    [Fact]
    public void VmSnapshotsAndShutdown()
    {
        VsVirtualMachine vm = Vm("web01");
        Assert.NotNull(vm.CreateSnapshot("t1", "test", false, false));
        Assert.NotNull(vm.GetLatestSnapshot("t1"));
        Assert.True(vm.RevertToSnapshot("t1", true));
        Assert.True(vm.RemoveSnapshots("t1"));
        Assert.Null(Vm("web01").GetLatestSnapshot("t1"));
        Assert.True(vm.Shutdown());
        Assert.False(Vm("web01").IsPowerOn);
    }

    [Fact]
    public void UnregisterAndRegisterInFolder()
    {
        VsVirtualMachine vm = Vm("db01");
        string vmx = vm.VmxPath;
        VsFolder folder = vm.VmFolder; VsResourcePool pool = vm.ResourcePool; VsHostSystem host = vm.HostSystem;
        Assert.True(vm.Unregister(true));
        Assert.Empty(Ds("nfs1").ConnectedVirtualMachineList);
        folder.RegisterVM(vmx, "db01", host, pool);
        Assert.Equal("db01", Ds("nfs1").ConnectedVirtualMachineList.Single().VmName);
    }

    [Fact]
    public void ExtensionsAndTaskWait()
    {
        util.RegisterExtension(new Extension() { key = "com.example.t", version = "1.0", description = new Description() { label = "t", summary = "t" }, lastHeartbeatTime = DateTime.Now });
        Assert.NotNull(util.FindExtension("com.example.t"));
        util.UnregisterExtension("com.example.t");
        Assert.Null(util.FindExtension("com.example.t"));

        ManagedObjectReference task = util.VimSvc.CreateSnapshot_Task(Vm("web01").VimMor, "t2", "", false, false);
        Assert.IsType<ManagedObjectReference>(util.WaitForTaskDoneWithReturnObject(task));
        Assert.True(Vm("web01").RemoveSnapshots("t2"));
    }
}
