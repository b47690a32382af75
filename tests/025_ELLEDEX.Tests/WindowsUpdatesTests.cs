using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ELLEDEX.Monitor.Service.Configuration;
using MonitorAgent.Monitor.Types;
using Xunit;

// One class: the agent stand-in's list file is named by a process-wide environment variable.
public class WindowsUpdatesTests
{
	WindowsUpdates wu;
	string file = Path.GetTempFileName();

	public WindowsUpdatesTests()
	{
		File.WriteAllLines(file, new[] {
			"C1\t1\tCritical\t0\t0\t0\tCritical one\td", "I1\t1\tIMPORTANT\t0\t1\t0\tImportant one\td",
			"M1\t1\tModerate\t0\t0\t0\tModerate one\td", "N1\t2\t\t0\t0\t0\tUnrated\td",
			"H1\t1\tCritical\t1\t0\t0\tHidden\td", "X1\t1\tLow\t0\t1\t1\tInstalled\td" });
		Environment.SetEnvironmentVariable("WUA_UPDATES_FILE", file);
		wu = new WindowsUpdates();
	}

	static void Until(Func<bool> done)
	{
		for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(50);
		Assert.True(done());
	}

	List<string> Available() { return wu.GetStatus().AvailableUpdates.Select(u => u.Id).ToList(); }

	[Fact]
	public void ConstructorEnablesServiceAndStatusHasNoUpdatesBeforeASearch()
	{
		Assert.True(wu.IsServiceEnabled);
		Assert.Null(wu.GetStatus().AvailableUpdates);
	}

	[Fact]
	public void CheckCountsModerateAsImportantAndSkipsHidden()
	{
		int[] counts = null;
		wu.OnCriticalOrImportantUpdatesAvailable += (c, i) => counts = new[] { c, i };
		wu.CheckForUpdates(false, false);
		Until(() => counts != null);
		Assert.Equal(new[] { 1, 2 }, counts);
		Until(() => wu.GetStatus().State == WUState.Idle);
		Assert.Equal(new[] { "C1", "I1", "M1", "N1" }, Available());
		WUUpdate unrated = wu.GetStatus().AvailableUpdates[3];
		Assert.Equal("Unspecified", unrated.Severity);
		Assert.Equal(2, unrated.RevisionNumber);
	}

	[Fact]
	public void CheckWithInstallInstallsRatedUpdatesAndRequestsReboot()
	{
		bool reboot = false;
		wu.OnRebootRequest += () => reboot = true;
		wu.CheckForUpdates(true, true);
		Until(() => reboot);
		Assert.Equal(new[] { "N1" }, Available());
		Assert.Contains("C1\t1\tCritical\t0\t1\t1", File.ReadAllText(file));
	}

	[Fact]
	public void InstallSelectedLeavesUnknownIdsOut()
	{
		wu.CheckForUpdates(false, false);
		Until(() => wu.GetStatus().LastCheckForUpdates != null && wu.GetStatus().State == WUState.Idle);
		wu.InstallSelectedUpdates(new List<string> { "M1", "nope" });
		Until(() => Available().Count == 3);
		Assert.Equal(new[] { "C1", "I1", "N1" }, Available());
		Assert.True(wu.GetSettings().RebootRequired);
	}

	[Fact]
	public void InstallAllInstallsEverythingFound()
	{
		wu.CheckForUpdates(false, false);
		Until(() => wu.GetStatus().LastCheckForUpdates != null && wu.GetStatus().State == WUState.Idle);
		wu.InstallAllUpdates();
		Until(() => Available().Count == 0);
		Assert.Equal(5, File.ReadAllLines(file).Count(l => l.Split('\t')[5] == "1"));
	}
}
