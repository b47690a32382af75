/*
 * Runs PowerShell command text against the Exchange management snap-in. One runspace is built on
 * the first Execute call and reused for later calls until Dispose closes it. Each command gets its
 * own pipeline, wrapped in the base class's optional impersonation.
 */
using System;
using System.Collections.ObjectModel;
using System.Management.Automation.Runspaces;
using System.Management.Automation;
using System.Security.Principal;

namespace ELLEDEX.Monitor.PowerShellWrapper
{
	public class ExchangeModule : PowerShellModule, IDisposable
	{
		private Runspace _runspace = null;
		/// <summary>
		/// Read only while the runspace is first being built; it selects which snap-in that
		/// runspace loads.
		/// </summary>
		private ExchangeVersion _exchangeVersion;

		public ExchangeModule(ExchangeVersion exchangeVersion)
		{
			_exchangeVersion = exchangeVersion;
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
					//Add exchange snap-in
					PSSnapInException warning = null;
					string snapin = string.Empty;
					// EXCHANGE2007 and EXCHANGE2010 each map to the snap-in name of the matching
					// KnownSnapIn instance.
					switch (_exchangeVersion)
					{
						case ExchangeVersion.EXCHANGE2007:
							snapin = KnownSnapIn.Exchange2007.SnapInName;
							break;
						case ExchangeVersion.EXCHANGE2010:
							snapin = KnownSnapIn.Exchange2010.SnapInName;
							break;
						default:
							break;
					}
					// The warning out value is received but not inspected.
					runspaceConfiguration.AddPSSnapIn(snapin, out warning);

					_runspace = RunspaceFactory.CreateRunspace(runspaceConfiguration);
					_runspace.Open();
				}
				pipeline = _runspace.CreatePipeline(commandText);
				// Impersonation starts after the pipeline exists, so only Invoke runs under the
				// other identity; the runspace was opened under the caller's identity.
				BeginImpersonation();
				Collection<PSObject> results = pipeline.Invoke();
				// Ending here and again in finally does no harm, because EndImpersonation does
				// nothing once the context is cleared.
				EndImpersonation();
				pipeline.Dispose();
				// Cleared so that the finally block does not dispose the pipeline a second time.
				pipeline = null;
				return results;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				// Restores the thread identity when Invoke throws.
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
				// Reset to null so that a later Execute builds a new runspace instead of using a
				// closed one.
				_runspace = null;
			}
		}
	}
}
