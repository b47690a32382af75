using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Web.Services.Protocols;
using ELLEDEX.Monitor.CommandTasks.WSRemoteDesktop;
using Xunit;

// Runs the relay stand-in (stubs/RemoteDesktop) on 127.0.0.1:9141 for the tests.
public class RelayServer : IDisposable
{
	public Process Server;

	public RelayServer()
	{
		string dir = AppDomain.CurrentDomain.BaseDirectory;
		while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
		Server = Process.Start("python3", Path.Combine(dir, "stubs/RemoteDesktop/remote_desktop_service.py") + " 9141 mon pw");
		for (int i = 0; i < 100; i++, Thread.Sleep(100))
			try { new TcpClient("127.0.0.1", 9141).Close(); return; } catch (SocketException) { }
	}

	public void Dispose() { Server.Kill(); }
}

public class RemoteDesktopTests : IClassFixture<RelayServer>
{
	RemoteDesktop rd = new RemoteDesktop { Url = "http://127.0.0.1:9141/RemoteDesktop.asmx" };
	string id = Guid.NewGuid().ToString();

	RDAgent Subscribe()
	{
		rd.SendAgentInfo("mon", "pw", "pc", "app", new RDAgent { Id = "a" + id, Name = "PC", ScreenWidth = 800 });
		return rd.SubscribeClient("mon", "pw", "pc", "app", "dev", "a" + id, new RDClient { Id = "c" + id });
	}

	[Fact]
	public void AgentUpdatesReachTheSubscribedViewerOnce()
	{
		Assert.Equal(800, Subscribe().ScreenWidth);
		rd.SendAgentFrameBufferUpdate("mon", "pw", "pc", "app", "a" + id, new RDBufferUpdate { Width = 1, Height = 1, Data = new byte[] { 9, 8, 7 } });
		rd.SendAgentCursorUpdate("mon", "pw", "pc", "app", "a" + id, new RDCursorUpdate { X = 5, Y = 6 });
		rd.SendAgentUpdateToClients("mon", "pw", "pc", "app", "a" + id, new RDClientUpdates { BufferUpdates = new[] { new RDBufferUpdate { X = 3 } } });
		Assert.Equal(new byte[] { 9, 8, 7 }, rd.GetClientBufferUpdate("mon", "pw", "pc", "app", "dev", "c" + id).Data);
		Assert.Equal(6, rd.GetClientCursorUpdates("mon", "pw", "pc", "app", "dev", "c" + id).Y);
		Assert.Equal(3, rd.GetClientUpdates("mon", "pw", "pc", "app", "dev", "c" + id).BufferUpdates[0].X);
		Assert.Null(rd.GetClientBufferUpdate("mon", "pw", "pc", "app", "dev", "c" + id));
	}

	[Fact]
	public void ViewerInputReachesTheAgentThroughTheAsyncForms()
	{
		Subscribe();
		var got = new ManualResetEvent(false);
		RDAgentEvents events = null;
		rd.SendClientEventsToAgentCompleted += (s, e) => rd.GetAgentEventsAsync("mon", "pw", "pc", "app", "a" + id);
		rd.GetAgentEventsCompleted += (s, e) => { events = e.Result; got.Set(); };
		rd.SendClientEventsToAgentAsync("mon", "pw", "pc", "app", "dev", "c" + id, new RDAgentEvents { Events = new[] { "key A" } });
		Assert.True(got.WaitOne(10000));
		Assert.Equal(new[] { "key A" }, events.Events);
	}

	[Fact]
	public void UnsubscribedViewerIsUnknown()
	{
		Subscribe();
		rd.UnsubscribeClient("mon", "pw", "pc", "app", "dev", "c" + id);
		Assert.Throws<SoapException>(() => rd.GetClientUpdates("mon", "pw", "pc", "app", "dev", "c" + id));
	}

	[Fact]
	public void WrongPasswordIsRefused()
	{
		var ex = Assert.Throws<SoapException>(() => rd.SendAgentInfo("mon", "bad", "pc", "app", new RDAgent { Id = "x" }));
		Assert.Equal("Invalid username or password.", ex.Message);
	}
}
