using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using ZENRATEC.RemoteAPI.Nas;

// Starts two NAS stand-ins (stubs/NasServer): TS firmware 4.5.0 on 9192 and ES firmware 2.2.0 on 9193.
// Both let the user guest log in but refuse his session on every other page.
public class NasFixture : IDisposable
{
    Process[] servers;
    public NasFixture()
    {
        string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/NasServer/nas_server.py"));
        servers = new[] { "--port 9192 --firmware 4.5.0 --guest guest", "--port 9193 --model ES1640dc --firmware 2.2.0 --guest guest" }
            .Select(a => Process.Start(new ProcessStartInfo("python3", script + " " + a) { UseShellExecute = false })).ToArray();
        foreach (int port in new[] { 9192, 9193 })
            for (int i = 0; i < 50; i++)
                try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); break; } catch { Thread.Sleep(200); }
    }
    public void Dispose() { foreach (var s in servers) s.Kill(); }
}

public class NasCgiTests : IClassFixture<NasFixture>
{
    static NasCGI Connect(int port, string password = "admin", string user = "admin")
    {
        NasCGI cgi = NasCGI.CreateInstance(new NAS.StructConnectionInfo() { server = "127.0.0.1", port = port, protocolType = NasCGI.CONNECTION_TYPE.HTTP });
        cgi.Login(user, password);
        return cgi;
    }

    [Fact]
    public void FeatureSetFollowsFirmware()
    {
        Assert.Equal(0, Connect(9192).GetFeatureSet().alua);
        Assert.Equal(1, Connect(9193).GetFeatureSet().alua);
    }

    [Fact]
    public void WrongLoginEndsInLoginError()
    {
        NasCGI cgi = Connect(9192, "wrong");
        Assert.Null(cgi.GetFcGroupList());
        Assert.Equal(NasCGI.ERROR_MISC_LOGIN, cgi.GetResultCode());
        // A session refused again after a successful re-login ends in the login error too.
        foreach (int port in new[] { 9192, 9193 })
        {
            cgi = Connect(port, "admin", "guest");
            Assert.Null(cgi.GetFcAdapterList());
            Assert.Equal(NasCGI.ERROR_MISC_LOGIN, cgi.GetResultCode());
        }
    }

    [Fact]
    public void NfsShareOnPoolAndThickDedupRefused()
    {
        NasCGI cgi = Connect(9193);
        cgi.CreateNfsShareOnPool("share1", "10", "1", 1, 0, 1, "off", "random");
        Assert.Equal(0, cgi.GetResultCode());
        cgi.CreateNfsShareOnPool("share1", "10", "1", 1, 0, 1, "off", "random");
        Assert.Equal(NasCGI.ERROR_MISC_UNKNOWN, cgi.GetResultCode());
        cgi.CreateNfsShareOnPool("share2", "10", "1", 0, 0, 1, "sha256", "random");
        Assert.Equal(NasCGI.ERROR_MISC_UNKNOWN, cgi.GetResultCode());
    }

    [Fact]
    public void FcGroupsAndLunStatus()
    {
        NasCGI cgi = Connect(9193);
        NAS.FcGroupInfo group = cgi.GetFcGroupList().Single();
        Assert.Equal("FC Port Group", group.name);
        Assert.Equal(new[] { 1 }, group.lunList);
        cgi.EditFcLunStatus(group.name, "lun1", false);
        Assert.Equal(0, cgi.GetResultCode());
        cgi.EditFcLunStatus(group.name, "nolun", true);
        Assert.Equal(NasCGI.ERROR_FC_EDIT_LUN_STATUS, cgi.GetResultCode());
    }

    [Fact]
    public void FcAdapterPorts()
    {
        // The stand-in has two adapters with one port each.
        var ports = Connect(9192).GetFcAdapterList();
        Assert.Equal(2, ports.Count);
        Assert.Equal(new[] { 0, 1 }, ports.Select(p => p.Hba));
        Assert.Equal(new[] { 0, 1 }, Connect(9193).GetFcAdapterList().Select(p => p.Hba));
        Assert.Equal("0x201e000533339d9d", ports[0].ConnectedWwpns.Single());
    }

    [Fact]
    public void PortGroupWithTargetAndMappedLun()
    {
        NasCGI cgi = Connect(9192);
        string wwpn = cgi.GetFcTargetPortList().Last().Wwpn;
        cgi.CreateFcPortGroup("grp1");
        cgi.AddFcTargetToGroup("grp1", wwpn);
        int lun = cgi.CreateBlockBasedLun(1, "blk1", 20, "1", "512", 0, 0, 0);
        cgi.MapLunToFcGroup("blk1", "grp1");
        cgi.AddLunFcAcl("blk1", "0x2100000e1e1c2d3e");
        Assert.Equal(0, cgi.GetResultCode());
        Assert.True(cgi.WaitLunMapped(lun));
        var group = cgi.GetFcGroupList().Single(g => g.name == "grp1");
        Assert.Equal(wwpn, group.targetList.Single().wwpn);
        Assert.Equal(new[] { lun }, group.lunList);

        cgi.MapLunToFcGroup("blk1", "grp1");
        Assert.Equal(NasCGI.ERROR_FC_MAP_LUN_TO_GROUP, cgi.GetResultCode());
        cgi.UnmapLunFromFcGroup("grp1", "blk1");
        cgi.RemoveFcPortGroup("grp1");
        Assert.Equal(0, cgi.GetResultCode());
        Assert.False(cgi.GetLunInfo(lun, false).IsMapped);
    }

    [Fact]
    public void WaitLunMappedRefusesFailedCreate()
    {
        NasCGI cgi = Connect(9192);
        int lun = cgi.CreateBlockBasedLun(1, "blk2", 20, "no-pool", "512", 0, 0, 0);
        Assert.False(cgi.WaitLunMapped(lun));
        Assert.Equal(NasCGI.ERROR_ISCSI_LUN_INDEX, cgi.GetResultCode());
    }
}
