using System;
using System.Threading;
using ELLEDEX.Monitor.CommandTasks.WSRemoteDesktop;

// Usage: RemoteDesktopExample USERNAME PASSWORD  (service URL: RemoteDesktopExample.exe.config)
// An agent announces itself and streams its screen; a viewer subscribes, pulls and sends input.
class Program
{
	static int Main(string[] args)
	{
		string u = args[0], p = args[1], computer = "PC-1", app = "example", device = "viewer-device";
		RemoteDesktop agent = new RemoteDesktop(), viewer = new RemoteDesktop();
		Console.WriteLine("Service: " + agent.Url);
		try
		{
			agent.SendAgentInfo(u, p, computer, app, new RDAgent { Id = "agent-1", Name = "PC-1 console", ScreenWidth = 1024, ScreenHeight = 768 });
			RDAgent seen = viewer.SubscribeClient(u, p, computer, app, device, "agent-1", new RDClient { Id = "client-1", Name = "viewer" });
			Console.WriteLine("Subscribed to {0} ({1}x{2})", seen.Name, seen.ScreenWidth, seen.ScreenHeight);

			agent.SendAgentFrameBufferUpdate(u, p, computer, app, "agent-1", new RDBufferUpdate { X = 0, Y = 0, Width = 2, Height = 1, Data = new byte[] { 1, 2, 3, 4, 5, 6 } });
			agent.SendAgentCursorUpdate(u, p, computer, app, "agent-1", new RDCursorUpdate { X = 10, Y = 20 });
			agent.SendAgentUpdateToClients(u, p, computer, app, "agent-1", new RDClientUpdates { CursorUpdate = new RDCursorUpdate { X = 11, Y = 21 } });
			RDBufferUpdate buffer = viewer.GetClientBufferUpdate(u, p, computer, app, device, "client-1");
			Console.WriteLine("Buffer {0}x{1} at {2},{3}: {4}", buffer.Width, buffer.Height, buffer.X, buffer.Y, BitConverter.ToString(buffer.Data));
			RDCursorUpdate cursor = viewer.GetClientCursorUpdates(u, p, computer, app, device, "client-1");
			Console.WriteLine("Cursor at {0},{1}", cursor.X, cursor.Y);
			RDClientUpdates updates = viewer.GetClientUpdates(u, p, computer, app, device, "client-1");
			Console.WriteLine("Updates: cursor at {0},{1}", updates.CursorUpdate.X, updates.CursorUpdate.Y);

			// The input path in the async form.
			ManualResetEvent done = new ManualResetEvent(false);
			viewer.SendClientEventsToAgentCompleted += (s, e) => agent.GetAgentEventsAsync(u, p, computer, app, "agent-1");
			agent.GetAgentEventsCompleted += (s, e) => { Console.WriteLine("Agent got events: " + string.Join(", ", e.Result.Events)); done.Set(); };
			viewer.SendClientEventsToAgentAsync(u, p, computer, app, device, "client-1", new RDAgentEvents { Events = new[] { "mouse 10 20 down", "key A" } });
			done.WaitOne(10000);

			viewer.UnsubscribeClient(u, p, computer, app, device, "client-1");
			Console.WriteLine("Unsubscribed");
			return 0;
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
			return 1;
		}
	}
}
