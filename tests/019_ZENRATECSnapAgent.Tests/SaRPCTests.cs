using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;
using ZENRATEC.Agent.Database;
using ZENRATEC.RemoteAPI.Nas;
using ZENRATEC.SnapAgent;
using ZENRATEC.SnapAgent.Util;
using ZENRATEC.Util.VSphere;
using Agent = ZENRATEC.SnapAgent.SnapAgent;

// The NAS stand-in on 9198, the vCenter stand-in on 9199, and an agent database in a temp file
// holding that NAS and vCenter, with the VMware agent registered on the NAS.
public class AgentFixture : IDisposable
{
    readonly Process nasServer;
    readonly EsxStandIn vcenter = new EsxStandIn(9199, "vcenter");
    public NasData Nas;
    public string Key;

    public AgentFixture()
    {
        string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/NasServer/nas_server.py"));
        nasServer = Process.Start(new ProcessStartInfo("python3", script + " --port 9198") { UseShellExecute = false });
        for (int i = 0; i < 50; i++)
            try { new System.Net.Sockets.TcpClient("127.0.0.1", 9198).Close(); break; } catch { Thread.Sleep(200); }
        Environment.SetEnvironmentVariable("SNAPAGENT_DATABASE", Path.GetTempFileName());
        File.Delete(Environment.GetEnvironmentVariable("SNAPAGENT_DATABASE"));
        AgentDatabase db = AgentDatabase.GetInstance();
        Nas = new NasData() { NasId = "nas1", Model = "TS-1685", Firmware = "4.5.0", SerialNumber = "Q1", Username = "admin", Password = "admin" };
        Nas.AvailablePortList.Add(new NasPort() { IPv4 = "127.0.0.1", Port = 9198, IsMaster = true });
        db.NasDataList.Add(Nas);
        db.VMwareSettings = new VMwareSettings() { VcServer = "127.0.0.1:9199", VcUsername = "root", VcPassword = "vmware" };
        Agent.GetInstance().RegisterNas(Nas, Agent.SnapAgentType.VMware);
        db.WriteToDatabase();
        Key = db.AgentList.Single().SimpleNasList.Single().SecurityKey;
    }

    public void Dispose() { nasServer.Kill(); vcenter.Dispose(); }
}

public class SaRPCTests : IClassFixture<AgentFixture>
{
    const string Ip = "127.0.0.1", VmfsLun = "6001405a0000000000000000000000a1", NfsShare = "NFS:/export/nfs1";
    readonly AgentFixture f;
    readonly SaRPC rpc = SaRPC.GetInstance();

    public SaRPCTests(AgentFixture fixture) { f = fixture; }

    static string NasState() { return new WebClient().DownloadString("http://127.0.0.1:9198/state"); }

    TaskManager.TaskStatus Run(bool take, string naa, string key = null)
    {
        string task = Guid.NewGuid().ToString();
        key = key ?? f.Key;
        if (take) rpc.AsyncTakeSnapshot(Ip, key, task, naa); else rpc.AsyncRevertSnapshot(Ip, key, task, naa);
        Assert.Equal(0, rpc.GetResultCode());
        TaskManager.TaskStatus status;
        do { Thread.Sleep(500); status = rpc.GetSnapshotTaskStatus(Ip, key, task); }
        while (status.State == (int)TaskManager.TaskState.Running);
        return status;
    }

    [Fact]
    public void BasicInfoAndHeartbeat()
    {
        Assert.Equal(AgentDatabase.GetInstance().AgentID, rpc.GetBasicInfo().agentId);
        var info = rpc.GetSystemInfo(Ip, f.Key);
        Assert.Equal((int)SnapAgentType.VMware, info.osType);
        Assert.Equal(new[] { VmfsLun, NfsShare }, info.shareList.Select(s => s.identity).OrderBy(s => s));
        rpc.GetSystemInfo(Ip, "wrong-key");
        Assert.Equal(-4, rpc.GetResultCode());
    }

    [Fact]
    public void RegisterUpdateAndUnregisterWindowsAgent()
    {
        Assert.Equal(0, Agent.GetInstance().RegisterNas(f.Nas, Agent.SnapAgentType.Windows));
        Agent.GetInstance().UpdateAgentInfo(f.Nas);
        Assert.True(f.Nas.ForSnapAgentWindows);
        Assert.Contains(AgentDatabase.GetInstance().AgentID + ".0", NasState());
        Assert.Equal(0, Agent.GetInstance().UnregisterNas(f.Nas, Agent.SnapAgentType.Windows));
        Assert.DoesNotContain(AgentDatabase.GetInstance().AgentID + ".0", NasState());
        Assert.Null(AgentDatabase.GetInstance().FindSnapAgentByTpyeAndSerialNumber(SnapAgentType.Windows, "Q1"));
    }

    [Fact]
    public void VmwareSnapshotCleansUpVmSnapshots()
    {
        TaskManager.TaskStatus status = Run(true, VmfsLun);
        Assert.Equal((int)TaskManager.TaskState.Done, status.State);
        Assert.Equal(100, status.Progress);
        Assert.Contains("\"naa\": \"" + VmfsLun + "\"", NasState());
        VsVirtualMachine web01 = Agent.GetInstance().ConnectToVsUtil().GetDatastoreList().Single(d => d.Name == "datastore1").ConnectedVirtualMachineList.Single();
        Assert.Empty(web01.GetAllSnapshots());
    }

    [Fact]
    public void RevertVmfsAndNfsDatastores()
    {
        Run(true, VmfsLun);
        Assert.Equal((int)TaskManager.TaskState.Done, Run(false, VmfsLun).State);
        Run(true, NfsShare);
        Assert.Equal((int)TaskManager.TaskState.Done, Run(false, NfsShare).State);
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(NasState(), "reverted_to\": \"snap").Count);
        VsUtil vs = Agent.GetInstance().ConnectToVsUtil();
        Assert.True(vs.GetDatastoreList().Single(d => d.Name == "datastore1").IsMounted);
        Assert.Equal("db01", vs.GetDatastoreList().Single(d => d.Name == "nfs1").ConnectedVirtualMachineList.Single().VmName);
    }

    [Fact]
    public void BusyLunRefusesSecondTask()
    {
        TaskManager.GetInstance().AddTaskStatus("busy", NfsShare, TaskManager.TaskState.Running, 0, TaskManager.SnapAction.takeSnapshot, 0, "n/a");
        rpc.AsyncTakeSnapshot(Ip, f.Key, "second", NfsShare);
        Assert.Equal(SaRPC.ERROR_BUSY_ANOTHER_TASK_IN_PROGRESS, rpc.GetResultCode());
        TaskManager.GetInstance().RemoveTaskStatus("busy");
    }

    [Fact]
    public void LunFcAndShareQueries()
    {
        Agent agent = Agent.GetInstance();
        Assert.Equal("lun0", agent.GetLunName(f.Nas, VmfsLun));
        Assert.Equal(2, agent.GetNasAllLunType(f.Nas).Count);
        Assert.Equal(new[] { 1 }, agent.GetFcGroupList(f.Nas).Single().lunList);
        Assert.Equal(2, agent.GetFcAdapterList(f.Nas).Count);
        Assert.Equal(0, agent.GetLunInfo(0, f.Nas).MappedTargetIndex);
        var hosts = new Dictionary<string, string>();
        Assert.Equal(0, agent.GetLunConnectedHostInfo(f.Nas, VmfsLun, Ip, ref hosts));
        Assert.Equal("127.0.0.1", hosts["iqn.1998-01.com.vmware:esx01-4c4c4544"]);
        Assert.Contains(agent.GetShares(f.Nas), s => s.identity == NfsShare && s.isMounted);
    }

    [Fact]
    public void NasStatusAndDatabaseReload()
    {
        Assert.True(Agent.GetInstance().checkNasStatus(f.Nas));
        Assert.NotNull(rpc.GetAvailableNas("127.0.0.1"));
        rpc.ReloadDatabase();
        Assert.Equal("127.0.0.1:9199", AgentDatabase.GetInstance().VMwareSettings.VcServer);
        Assert.True(Agent.GetInstance().ConnectToVsUtil().IsLivingSession);
    }

    // A login is cached by NAS address: a failed one is not kept, a kept one ignores new credentials.
    [Fact]
    public void CachedNasLogins()
    {
        AgentDatabase db = AgentDatabase.GetInstance();
        var nas2 = new NasData() { NasId = "nas2", SerialNumber = "Q2", Username = "admin", Password = "wrong" };
        nas2.AvailablePortList.Add(new NasPort() { IPv4 = "localhost", Port = 9198, IsMaster = true });
        db.NasDataList.Add(nas2);
        Assert.Null(rpc.GetAvailableNas("localhost"));
        nas2.Password = "admin";
        Assert.NotNull(rpc.GetAvailableNas("localhost"));
        db.FindNasDataByIp(Ip).Password = "wrong";
        Assert.NotNull(rpc.GetAvailableNas(Ip));
        Assert.Equal("admin", db.FindNasDataByIp(Ip).Password);
    }

    // Needs the QDll stand-in installed (stubs/QDll).
    [Fact]
    public void LunStatusAndAgentRemovedInNas()
    {
        string volumes = Path.GetTempFileName();
        File.WriteAllText(volumes, "1\tZENRATEC\tiSCSI\tQ1\t" + VmfsLun + "\tF:\\\t127.0.0.1\t\\\\?\\Volume{f1}\\\n");
        Environment.SetEnvironmentVariable("QDLL_VOLUMES", volumes);
        Agent.GetInstance().RegisterNas(f.Nas, Agent.SnapAgentType.Windows);
        string key = AgentDatabase.GetInstance().AgentList.Single(a => a.AgentType == SnapAgentType.Windows).SimpleNasList.Single().SecurityKey;
        rpc.GetLunStatus(Ip, key, VmfsLun);
        Assert.Equal(-2, rpc.GetResultCode());
        rpc.GetLunStatus(Ip, key, "6001405a0000000000000000000000a2");
        Assert.Equal(0, rpc.GetResultCode());
        rpc.RemoveAgentInNas(Ip, key);
        Assert.Equal(0, rpc.GetResultCode());
        Assert.Null(AgentDatabase.GetInstance().FindSnapAgentByTpyeAndSerialNumber(SnapAgentType.Windows, "Q1"));
        rpc.GetLunStatus(Ip, key, VmfsLun);
        Assert.Equal(-4, rpc.GetResultCode());
        Assert.NotNull(AgentDatabase.GetInstance().FindNasDataBySecurityKey(f.Key));
    }

    // Needs the QDll and cmd.exe stand-ins installed (stubs/QDll, stubs/WindowsCmd).
    [Fact]
    public void WindowsVssSnapshotRunsUserScripts()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "volumes.tsv"), "1\tZENRATEC\tiSCSI\tQ1\t" + VmfsLun + "\tE:\\\t127.0.0.1\t\\\\?\\Volume{e1}\\\n");
        Environment.SetEnvironmentVariable("QDLL_VOLUMES", Path.Combine(dir, "volumes.tsv"));
        File.WriteAllText(Path.Combine(dir, "pre.py"), "import time; time.sleep(2); open('" + dir + "/pre.txt', 'w').write('pre')\n");
        File.WriteAllText(Path.Combine(dir, "post.pl"), "open(F, '>" + dir + "/post.txt'); print F 'post';\n");
        AgentDatabase db = AgentDatabase.GetInstance();
        db.vssWriterSetting.PreScriptPath = Path.Combine(dir, "pre.py");
        db.vssWriterSetting.PostScriptPath = Path.Combine(dir, "post.pl");
        Agent.GetInstance().RegisterNas(f.Nas, Agent.SnapAgentType.Windows);
        string key = db.AgentList.Single(a => a.AgentType == SnapAgentType.Windows).SimpleNasList.Single().SecurityKey;

        Assert.Equal("E:\\", rpc.GetSystemInfo(Ip, key).shareList.Single().volumePath);
        TaskManager.TaskStatus status = Run(true, VmfsLun, key);
        Assert.Equal((int)TaskManager.TaskState.Done, status.State);
        // The snapshot waits for the pre-script to finish.
        Assert.True(File.Exists(Path.Combine(dir, "pre.txt")));
        SaData.StructSnapshotTaskInfo task = rpc.GetSnapshotTaskInfo(VmfsLun);
        Assert.Equal(new[] { status.TaskId, VmfsLun }, new[] { task.taskId, task.masterLunNaa });
        rpc.GetSnapshotTaskInfo("unknown-set");
        Assert.Equal(1, rpc.GetResultCode());
        Func<bool> ran = () => File.Exists(Path.Combine(dir, "pre.txt")) && File.Exists(Path.Combine(dir, "post.txt"));
        for (int i = 0; i < 80 && !ran(); i++) Thread.Sleep(250);
        Assert.True(ran());
        Agent.GetInstance().UnregisterNas(f.Nas, Agent.SnapAgentType.Windows);
    }
}
