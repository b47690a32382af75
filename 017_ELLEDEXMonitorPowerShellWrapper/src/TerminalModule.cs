/*
 * Runs PowerShell command text in a plain runspace with no snap-ins, created on the first Execute
 * and reused until Dispose. It follows the same impersonated pipeline flow as ExchangeModule but
 * returns formatted text instead of objects.
 */
using System;
using System.Collections.ObjectModel;
using System.Management.Automation.Runspaces;
using System.Management.Automation;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace ELLEDEX.Monitor.PowerShellWrapper
{
	public class TerminalModule : PowerShellModule, IDisposable
	{
		Runspace _runspace = null;

		public TerminalModule()
		{
		}

		public override Collection<PSObject> Execute(string commandText)
		{
			Pipeline pipeline = null;
			try
			{
				// this section run only once (first time)
				if (_runspace == null)
				{
					RunspaceConfiguration runspaceConfiguration = RunspaceConfiguration.Create();
					_runspace = RunspaceFactory.CreateRunspace(runspaceConfiguration);
					_runspace.Open();
				}

				pipeline = _runspace.CreatePipeline(commandText);
				// Appended as the last command, so the results hold Out-String's rendered text,
				// usually a single string, instead of the command's objects.
				pipeline.Commands.Add("Out-String");
				// Only Invoke runs under impersonation; the runspace was opened under the caller's
				// identity.
				BeginImpersonation();
				Collection<PSObject> results = pipeline.Invoke();
				EndImpersonation();
				pipeline.Dispose();
				pipeline = null;
				return results;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				EndImpersonation();
				if (pipeline != null)
				{
					pipeline.Dispose();
					pipeline = null;
				}
			}
		}

		public override void Dispose()
		{
			base.Dispose();
			if (_runspace != null)
			{
				_runspace.Close();
				_runspace.Dispose();
				// Reset to null so that a later Execute opens a new runspace.
				_runspace = null;
			}
		}
	}
}
