using System;

namespace MonitorAgent.Monitor.Types
{
	/// <summary>
	/// Writes a category and a message or exception to the trace listeners.
	/// </summary>
	public static class TraceLog
	{
		public static void Trace(string category, string message)
		{
			System.Diagnostics.Trace.WriteLine(message, category);
		}

		public static void Trace(string category, Exception ex)
		{
			System.Diagnostics.Trace.WriteLine(ex.ToString(), category);
		}
	}
}
