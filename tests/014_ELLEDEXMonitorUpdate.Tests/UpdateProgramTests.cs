using System.Diagnostics;
using System.IO;
using Xunit;

// Runs the update program as a user would: a copy of it in its own folder, started by mono.
public class UpdateProgramTests
{
    static string RunIn(string dir)
    {
        string exe = typeof(ELLEDEX.Monitor.Update.LogFile).Assembly.Location;
        File.Copy(exe, Path.Combine(dir, Path.GetFileName(exe)), true);
        var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(dir, Path.GetFileName(exe)) + "\"") { UseShellExecute = false, WorkingDirectory = Path.GetTempPath() };
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        Process.Start(psi).WaitForExit();
        return File.ReadAllText(Path.Combine(dir, "update.log"));
    }

    static string NewAppFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "app.dll"), "old");
        return dir;
    }

    [Fact]
    public void NoUpdatesFolderIsLogged()
    {
        string dir = NewAppFolder();
        Assert.Contains("No updates found.", RunIn(dir));
        Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "app.dll")));
    }

    [Fact]
    public void CopiesUpdatesAndCleansUp()
    {
        string dir = NewAppFolder();
        Directory.CreateDirectory(Path.Combine(dir, "updates"));
        File.WriteAllText(Path.Combine(dir, "updates", "app.dll"), "new");
        string log = RunIn(dir);
        Assert.Contains("Update complete.", log);
        Assert.Equal("new", File.ReadAllText(Path.Combine(dir, "app.dll")));
        Assert.False(Directory.Exists(Path.Combine(dir, "updates")));
        Assert.False(Directory.Exists(Path.Combine(dir, "backup")));
    }

    [Fact]
    public void FailedCopyRollsBack()
    {
        string dir = NewAppFolder();
        Directory.CreateDirectory(Path.Combine(dir, "updates"));
        File.WriteAllText(Path.Combine(dir, "updates", "app.dll"), "new");
        File.WriteAllText(Path.Combine(dir, "updates", "locked"), "new");
        // a link into a missing folder: every copy onto it fails
        Process.Start("ln", "-s /nonexistent/locked \"" + Path.Combine(dir, "locked") + "\"").WaitForExit();
        string log = RunIn(dir);
        Assert.Contains("Restoring files...", log);
        Assert.EndsWith("Update failed.", log.Trim());
        Assert.Equal("old", File.ReadAllText(Path.Combine(dir, "app.dll")));
        Assert.False(Directory.Exists(Path.Combine(dir, "updates")));
    }
}
