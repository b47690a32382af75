// Stand-in for Windows PowerShell's System.Management.Automation.Runspaces: written from the
// callers in 017_ELLEDEXMonitorPowerShellWrapper, with only the members they call. A pipeline's
// commands are run by /bin/sh, joined with "|"; Out-String joins the output into one string.
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;

namespace System.Management.Automation.Runspaces
{
	public class RunspaceConfiguration
	{
		public static RunspaceConfiguration Create() { return new RunspaceConfiguration(); }

		// No snap-in is registered on this machine, so every snap-in is refused.
		public void AddPSSnapIn(string name, out PSSnapInException warning)
		{
			warning = null;
			throw new PSSnapInException(string.Format("The snap-in '{0}' is not installed on this computer.", name));
		}
	}

	public static class RunspaceFactory
	{
		public static Runspace CreateRunspace(RunspaceConfiguration configuration) { return new Runspace(); }
	}

	public class Runspace : IDisposable
	{
		public void Open() { }

		public void Close() { }

		public void Dispose() { }

		public Pipeline CreatePipeline(string command)
		{
			Pipeline pipeline = new Pipeline();
			pipeline.Commands.Add(command);
			return pipeline;
		}
	}

	public class CommandCollection : Collection<string> { }

	public class Pipeline : IDisposable
	{
		public CommandCollection Commands { get; } = new CommandCollection();

		public Collection<PSObject> Invoke()
		{
			ProcessStartInfo psi = new ProcessStartInfo("/bin/sh") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
			Collection<PSObject> results = new Collection<PSObject>();
			using (Process shell = Process.Start(psi))
			{
				shell.StandardInput.WriteLine(string.Join(" | ", Commands.Where(c => c != "Out-String")));
				shell.StandardInput.Close();
				string line;
				while ((line = shell.StandardOutput.ReadLine()) != null)
					results.Add(new PSObject(line));
				shell.WaitForExit();
			}
			if (Commands.Contains("Out-String"))
				return new Collection<PSObject> { new PSObject(string.Join(Environment.NewLine, results) + Environment.NewLine) };
			return results;
		}

		public void Dispose() { }
	}
}
