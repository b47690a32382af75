using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using AppUtil;
using Vim25Api;
using Xunit;

public class EsxTests : IClassFixture<EsxTests.Server>
{
    public class Server : EsxStandIn { public Server() : base(9102) { } }

    private readonly Server _server;

    public EsxTests(Server server)
    {
        _server = server;
    }

    /// <summary>Runs esx.exe under mono; returns the exit code, stdout bytes and stderr.</summary>
    private int Run(out byte[] stdout, out string stderr, string op, string arg = null, string password = "vmware", int port = 0)
    {
        ProcessStartInfo psi = new ProcessStartInfo("mono", string.Format("esx.exe {0} https://127.0.0.1:{1}/ {2} /USER:root {3}",
            op, port == 0 ? _server.Port : port, password, arg == null ? "" : "\"" + arg + "\""))
        { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false,
          RedirectStandardOutput = true, RedirectStandardError = true };
        using (Process p = Process.Start(psi))
        {
            MemoryStream ms = new MemoryStream();
            p.StandardOutput.BaseStream.CopyTo(ms);
            stderr = p.StandardError.ReadToEnd();
            p.WaitForExit();
            stdout = ms.ToArray();
            return p.ExitCode;
        }
    }

    private string Dir()
    {
        byte[] o; string e;
        Assert.Equal(0, Run(out o, out e, "DIR"));
        return Encoding.UTF8.GetString(o);
    }

    private VirtualMachinePowerState PowerState(string vm)
    {
        ExtendedAppUtil cb = ExtendedAppUtil.initialize("t", new[] { "--url", _server.Url, "--username", "root", "--password", "vmware" });
        cb.connect();
        ServiceUtilV25 u = cb.getServiceUtilV25();
        return ((VirtualMachineRuntimeInfo)u.GetDynamicProperty(u.GetDecendentMoRef(null, "VirtualMachine", vm), "runtime")).powerState;
    }

    [Fact]
    public void DirListsVmFilesAndOtherFiles()
    {
        string dir = Dir();
        Assert.Contains("\t256\tweb01\\datastore1\\web01\\web01.vmx", dir);
        Assert.Contains("_NOVMFILES\\nfs1\\iso\\tools.iso", dir);
        Assert.Contains("byte(s) in 11 file(s)", dir);
    }

    [Fact]
    public void ListWritesSizedBinaryRecords()
    {
        byte[] o; string e;
        Assert.Equal(0, Run(out o, out e, "LIST"));
        BinaryReader r = new BinaryReader(new MemoryStream(o));
        Assert.Equal(o.Length - 8, r.ReadInt64());
        string name = new string(r.ReadChars(r.ReadInt32()));
        Assert.StartsWith("web01\\datastore1\\web01\\", name);
    }

    [Fact]
    public void SnapshotSuspendsRunningVmAndRemovalResumesIt()
    {
        byte[] o; string e;
        Assert.Equal(0, Run(out o, out e, "CSNAP", "web01"));
        Assert.Contains("web01-000001.vmdk", Dir());
        Assert.Equal(VirtualMachinePowerState.suspended, PowerState("web01"));
        Assert.Equal(0, Run(out o, out e, "RSNAP", "web01"));
        Assert.DoesNotContain("web01-000001.vmdk", Dir());
        Assert.Equal(VirtualMachinePowerState.poweredOn, PowerState("web01"));
    }

    [Fact]
    public void GetFileSendsVmxWithSnapshotDisksSwappedBack()
    {
        byte[] o; string e;
        Assert.Equal(0, Run(out o, out e, "CSNAP", "db01"));
        Assert.Equal(0, Run(out o, out e, "GETF", "db01\\nfs1\\db01\\db01.vmx"));
        Assert.Equal(o.Length - 8, BitConverter.ToInt64(o, 0));
        string vmx = Encoding.UTF8.GetString(o, 8, o.Length - 8);
        Assert.Contains("scsi0:0.fileName = \"db01.vmdk\"", vmx);
        Run(out o, out e, "RSNAP", "db01");
    }

    [Fact]
    public void GetFileGoesOnThroughManyShortPauses()
    {
        // A relay passes the server's replies on 8 KB at a time, 18 s apart once the login is past:
        // the disk comes in pieces for some 150 s, more than 120 of them without data.
        TcpListener relay = new TcpListener(IPAddress.Loopback, 0);
        relay.Start();
        new Thread(() =>
        {
            try
            {
                using (TcpClient c = relay.AcceptTcpClient())
                using (TcpClient s = new TcpClient("127.0.0.1", _server.Port))
                {
                    new Thread(() => { try { c.GetStream().CopyTo(s.GetStream()); } catch (Exception) { } }) { IsBackground = true }.Start();
                    byte[] b = new byte[8192];
                    for (int n, total = 0; (n = s.GetStream().Read(b, 0, b.Length)) > 0; )
                    {
                        c.GetStream().Write(b, 0, n);
                        if ((total += n) > 6000) Thread.Sleep(18000);
                    }
                }
            }
            catch (Exception) { }
        }) { IsBackground = true }.Start();
        byte[] o; string e;
        Assert.Equal(0, Run(out o, out e, "GETF", "web01\\datastore1\\web01\\web01-flat.vmdk", "vmware", ((IPEndPoint)relay.LocalEndpoint).Port));
        Assert.Equal(8 + 65536, o.Length);
        relay.Stop();
    }

    [Fact]
    public void GetlIsRefusedWithUsage()
    {
        byte[] o; string e;
        Assert.Equal(160, Run(out o, out e, "GETL"));
        Assert.Contains("The client version is too old.", e);
        Assert.Contains("This is an internal command used by Beltazo Backup System.", Encoding.UTF8.GetString(o));
    }

    [Fact]
    public void WrongPasswordAndUnknownVmGiveErrorCodes()
    {
        byte[] o; string e;
        Assert.Equal(58, Run(out o, out e, "DIR", null, "wrong"));
        Assert.Equal(3, Run(out o, out e, "CSNAP", "nosuch"));
    }
}
