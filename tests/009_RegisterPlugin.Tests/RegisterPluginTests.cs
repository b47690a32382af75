using System;
using System.Diagnostics;
using AppUtil;
using Vim25Api;
using Xunit;

public class RegisterPluginTests : IClassFixture<RegisterPluginTests.Server>
{
    public class Server : EsxStandIn { public Server() : base(9103, "vcenter") { } }

    private const string Key = "com.zenratec.vwcp.qvwcplugin";
    private readonly Server _server;

    public RegisterPluginTests(Server server)
    {
        _server = server;
    }

    private string Run(string password, string more = "")
    {
        ProcessStartInfo psi = new ProcessStartInfo("mono", "RegisterPlugin.exe 127.0.0.1:" + _server.Port + " root " + password + " " + more)
        { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false, RedirectStandardOutput = true };
        using (Process p = Process.Start(psi))
        {
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output;
        }
    }

    private Extension Find()
    {
        ExtendedAppUtil cb = ExtendedAppUtil.initialize("t", new[] { "--url", _server.Url, "--username", "root", "--password", "vmware" });
        cb.connect();
        SvcConnectionV25 c = cb.getServiceConnectionV25();
        return c.Service.FindExtension(c.ServiceContent.extensionManager, Key);
    }

    [Fact]
    public void RegistersUpdatesAndUnregistersPlugin()
    {
        Assert.Equal("Qmsg:vcenter_version7.0.3\n", Run("vmware", "plughost AA:BB 1.0.0 6.5"));
        Assert.Equal("1.0.0", Find().version);
        Assert.Equal("https://plughost:11168/qvwcplugin_bundle", Find().client[0].url);
        Run("vmware", "plughost AA:BB 1.1.0 6.5");
        Assert.Equal("1.1.0", Find().version);
        Run("vmware");
        Assert.Null(Find());
    }

    [Fact]
    public void OlderVCenterThanMinimumIsNotRegistered()
    {
        Run("vmware", "plughost AA:BB 1.0.0 8.0");
        Assert.Null(Find());
    }

    [Fact]
    public void WrongPasswordPrintsError()
    {
        Assert.Equal("Qmsg:error_msgCannot complete login due to an incorrect user name or password.\n", Run("bad"));
    }
}
