using System;
using System.Collections.Generic;
using System.Threading;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Types;

// Usage: WindowsUpdatesExample [check | install-selected ID... | install-all | check-install]
// The update list is wua-updates.tsv beside the program (or WUA_UPDATES_FILE).
class Program
{
	static void Main(string[] args)
	{
		System.Diagnostics.Trace.Listeners.Add(new System.Diagnostics.ConsoleTraceListener());
		WindowsUpdates wu = new WindowsUpdates();
		Console.WriteLine("Service enabled: " + wu.IsServiceEnabled);
		wu.OnCriticalOrImportantUpdatesAvailable += (c, i) => Console.WriteLine("Available: critical " + c + ", important " + i);
		wu.OnRebootRequest += () => Console.WriteLine("Reboot requested");
		string job = args.Length > 0 ? args[0] : "check";
		wu.CheckForUpdates(job == "check-install", job == "check-install");
		Wait(wu);
		if (job == "install-selected")
			wu.InstallSelectedUpdates(new List<string>(args).GetRange(1, args.Length - 1));
		else if (job == "install-all")
			wu.InstallAllUpdates();
		Wait(wu);
		Print(wu.GetStatus());
	}

	static void Wait(WindowsUpdates wu)
	{
		Thread.Sleep(200);
		while (wu.GetStatus().State != WUState.Idle)
			Thread.Sleep(100);
	}

	static void Print(WUStatus s)
	{
		Console.WriteLine("State {0}, reboot required {1}, last check {2}, last install {3}", s.State, s.Settings.RebootRequired, s.LastCheckForUpdates, s.LastInstalledUpdates);
		foreach (WUUpdate u in s.AvailableUpdates ?? new List<WUUpdate>())
			Console.WriteLine("  {0} rev {1} {2} [{3}] hidden={4} downloaded={5} installed={6}", u.Id, u.RevisionNumber, u.Title, u.Severity, u.IsHidden, u.IsDownloaded, u.IsInstalled);
	}
}
