using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>Runs stubs/EsxServer (the ESX/vCenter stand-in) on a port for one test class.</summary>
public class EsxStandIn : IDisposable
{
    private readonly Process _server;
    public readonly int Port;
    public string Url { get { return "https://127.0.0.1:" + Port + "/sdk"; } }

    public EsxStandIn(int port, string role = "host")
    {
        Port = port;
        string dir = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "stubs/EsxServer/start.sh")))
        {
            dir = Path.GetDirectoryName(dir.TrimEnd('/'));
        }
        _server = Process.Start(new ProcessStartInfo("sh", "stubs/EsxServer/start.sh " + port + " " + role)
            { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
        for (int i = 0; i < 100; i++)
        {
            try { new TcpClient("127.0.0.1", port).Close(); return; }
            catch (SocketException) { Thread.Sleep(200); }
        }
        throw new Exception("ESX stand-in did not start");
    }

    public void Dispose()
    {
        _server.Kill();
        _server.WaitForExit();
    }
}
