/*
 * Wraps the Windows Update Agent COM API to search for, download and install pending software
 * updates, and reports results through two events and a status snapshot. CheckForUpdates and the
 * two install entry points each start a lowest-priority background thread, but only while state
 * reads Idle. The check thread runs FindUpdates, which may go straight on to
 * DownloadAndInstallUpdates on the same thread. Found updates are kept in updatesFound and an
 * optional ID filter in updateIDsToInstall, and these worker threads and GetStatus all read them.
 * Each phase catches and logs its own exceptions and sets state back to Idle when it ends.
 */
using System;
using System.Collections.Generic;
using WUApiLib;
using System.Threading;
using MonitorAgent.Monitor.Types;
using System.Reflection;
using System.Diagnostics;

namespace ELLEDEX.Monitor.Service.Configuration
{
	[Obfuscation( Feature = "Apply to member * when method: renaming", Exclude = true )]
	public class WindowsUpdates
	{
		#region delegates

		/// <summary>
		/// Receives the critical count, then one combined count of important and moderate updates
		/// from a single search.
		/// </summary>
		public delegate void CriticalOrImportantUpdatesAvailable(int criticalCount, int importantCount);
		public delegate void RebootRequestDelegate();

		#endregion delegates

		#region events

		public event CriticalOrImportantUpdatesAvailable OnCriticalOrImportantUpdatesAvailable;
		/// <summary>
		/// Raised after a search or install only when the caller asked for a restart and the system
		/// reports that a reboot is pending.
		/// </summary>
		public event RebootRequestDelegate OnRebootRequest;

		#endregion events

		#region member variables

		/// <summary>
		/// The entry points start a worker only while this is Idle, and every phase resets it to
		/// Idle in a finally block.
		/// </summary>
		private WUState state = WUState.Idle;
		private AutomaticUpdates automaticUpdates = null;
		/// <summary>
		/// Non-hidden updates from the last search, of any severity. It is null until the first
		/// search and is trimmed after installs.
		/// </summary>
		private List<IUpdate> updatesFound = null;
		private UpdateDownloader downloader = null;
		private UpdateInstaller installer = null;
		private DateTime? lastChecked;
		private DateTime? lastInstalled;
		/// <summary>
		/// When non-null, DownloadAndInstallUpdates handles only updates with these IDs; null means
		/// everything in updatesFound.
		/// </summary>
		private List<string> updateIDsToInstall;

		#endregion member variables

		#region constructor

		/// <summary>
		/// A failure to enable the service is only logged, so construction still succeeds.
		/// </summary>
		public WindowsUpdates()
		{
			automaticUpdates = new AutomaticUpdates();

			// start service 
			EnableAutoUpdatesService();
		}
		
		#endregion constructor

		#region properties

		public bool IsServiceEnabled
		{
			get
			{
				WUSettings settings = GetSettings();
				return settings.ServiceEnabled;
			}
		}

		#endregion properties

		#region methods

		public void EnableAutoUpdatesService()
		{
			try
			{
				automaticUpdates.EnableService();
			}
			catch (Exception ex)
			{
				TraceLog.Trace("Windows Updates", ex);
			}
		}

		private void StartCheckingForUpdates()
		{
			StartCheckingForUpdates(false);
		}

		/// <summary>
		/// Asks for immediate detection only if the service reports enabled after the enable
		/// attempt, and returns whether it asked.
		/// </summary>
		private bool StartCheckingForUpdates(bool enableIfDisabled)
		{
			EnableAutoUpdatesService();

			bool serviceEnabled = GetSettings().ServiceEnabled;
			if (serviceEnabled)
			{
				automaticUpdates.DetectNow();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Thread entry for CheckForUpdates: the array holds install first, then restart, and
		/// hidden updates are left out.
		/// </summary>
		private void FindUpdates(object obj)
		{
			bool[] args = (bool[])obj;
			FindUpdates(false, args[0], args[1]);
		}

		private void FindUpdates(bool includeHiddenUpdates, bool install, bool restart)
		{
			EnableAutoUpdatesService();
			try
			{
				// Clears any earlier filter so that an install started from this search sees only
				// the IDs picked below.
				updateIDsToInstall = null;
				state = WUState.Checking;

				int criticalCount = 0;
				int importantCount = 0;

				UpdateSession session = new UpdateSession();
				IUpdateSearcher searcher = session.CreateUpdateSearcher();
				// WUA criteria for software updates not yet installed on this machine.
				ISearchResult result = searcher.Search("IsInstalled=0 and Type='Software'");

				lastChecked = DateTime.Now;
				updatesFound = new List<IUpdate>();
				List<string> updateIDs = new List<string>();

				foreach (IUpdate update in result.Updates)
				{
					// Every kept update goes into updatesFound whatever its severity, but only
					// critical, important and moderate IDs go into updateIDs.
					if (!update.IsHidden || includeHiddenUpdates)
					{
						WUUpdate item = ExtractItem(update);
						if (item != null)
						{
							if (item.SeverityType == WUUpdateSeverity.Critical)
							{
								updateIDs.Add(item.Id);
								criticalCount++;
							}
							else if (item.SeverityType == WUUpdateSeverity.Important)
							{
								updateIDs.Add(item.Id);
								importantCount++;
							}
							else if (item.SeverityType == WUUpdateSeverity.Moderate)
							{
								// Moderate is counted as important. For example, 2 critical, 1
								// moderate and 1 low update give counts of 2 and 1, three IDs to
								// install and four entries in updatesFound.
								updateIDs.Add(item.Id);
								importantCount++;
							}
						}
						updatesFound.Add(update);
					}
				}

				if (criticalCount > 0 || importantCount > 0)
				{
					// The event fires only when not installing. With install set, the chosen IDs
					// become the filter and installation runs synchronously here, with restart
					// passed through.
					if (!install)
					{
						if (OnCriticalOrImportantUpdatesAvailable != null)
							OnCriticalOrImportantUpdatesAvailable(criticalCount, importantCount);
					}

					if (install)
					{
						updateIDsToInstall = updateIDs;
						DownloadAndInstallUpdates(restart);
					}
				}
				else if (restart)
				{
					// Even with nothing important found, a restart is requested if a reboot is
					// already pending.
					if (GetSettings().RebootRequired)
						RequestRestart();
				}
			}
			catch (Exception ex)
			{
				TraceLog.Trace("Windows Updates", ex);
			}
			finally
			{
				state = WUState.Idle;
			}
		}

		private void RequestRestart()
		{
			if (OnRebootRequest != null)
			{
				OnRebootRequest();
			}
		}

		/// <summary>
		/// A null MsrcSeverity becomes the text Unspecified, and CanRequestUserInput keeps its
		/// default when there is no installation behavior.
		/// </summary>
		public WUUpdate ExtractItem(IUpdate item)
		{
			WUUpdate windowsUpdate = new WUUpdate();
			windowsUpdate.Id = item.Identity.UpdateID;
			windowsUpdate.Title = item.Title;
			windowsUpdate.Description = item.Description;
			windowsUpdate.IsHidden = item.IsHidden;
			windowsUpdate.IsDownloaded = item.IsDownloaded;
			windowsUpdate.IsBeta = item.IsBeta;
			windowsUpdate.IsInstalled = item.IsInstalled;
			if (item.InstallationBehavior != null)
				windowsUpdate.CanRequestUserInput = item.InstallationBehavior.CanRequestUserInput;
			windowsUpdate.IsMandatory = item.IsMandatory;
			windowsUpdate.IsUninstallable = item.IsUninstallable;
			windowsUpdate.EulaAccepted = item.EulaAccepted;
			windowsUpdate.RevisionNumber = item.Identity.RevisionNumber;
			windowsUpdate.Severity = (item.MsrcSeverity == null ? "Unspecified" : item.MsrcSeverity);
			windowsUpdate.SeverityType = ParseSeverity(item.MsrcSeverity);
			return windowsUpdate;
		}

		/// <summary>
		/// Matches the text case-insensitively; null or any unlisted value maps to Unspecified.
		/// </summary>
		private WUUpdateSeverity ParseSeverity(string severityString)
		{
			if (severityString == null)
				return WUUpdateSeverity.Unspecified;
			else if (severityString.ToLower() == "critical")
				return WUUpdateSeverity.Critical;
			else if (severityString.ToLower() == "important")
				return WUUpdateSeverity.Important;
			else if (severityString.ToLower() == "low")
				return WUUpdateSeverity.Low;
			else if (severityString.ToLower() == "moderate")
				return WUUpdateSeverity.Moderate;
			else
				return WUUpdateSeverity.Unspecified;
		}

		private void DownloadAndInstallUpdates(object obj)
		{
			// The boxed bool says whether to request a restart afterwards.
			bool request = (bool)obj;
			try
			{
				if (updatesFound != null)
				{
					List<IUpdate> updatesToDownload = new List<IUpdate>();
					List<IUpdate> updatesToInstall = new List<IUpdate>();

					// Under the list's lock, splits the wanted updates into those still to
					// download and those already downloaded. An update that throws while being
					// read is logged and skipped.
					lock (updatesFound)
					{
						foreach (IUpdate update in updatesFound)
						{
							try
							{
								if (updateIDsToInstall != null)
								{
									if (!updateIDsToInstall.Contains(update.Identity.UpdateID))
										continue;
								}

								if (update.IsDownloaded == false)
									updatesToDownload.Add(update);
								else
									updatesToInstall.Add(update);
							}
							catch (Exception ex)
							{
								TraceLog.Trace("Windows Updates", ex);
							}
						}
					}

					if (updatesToDownload.Count > 0)
						DownloadUpdates(updatesToDownload);
					
					// Downloaded updates join the install list whether or not the download
					// succeeded, and all of them go to the installer in one call.
					updatesToInstall.AddRange(updatesToDownload);

					ApplyUpdates(updatesToInstall);

					// Filtered IDs are removed one by one from updatesFound; with no filter, the
					// list is replaced by an empty one.
					if (updateIDsToInstall != null)
					{
						foreach (string updateID in updateIDsToInstall)
						{
							IUpdate update = FindUpdate(updateID);
							if (update != null)
								updatesFound.Remove(update);
						}
					}
					else
						updatesFound = new List<IUpdate>();
					updateIDsToInstall = null;

					if (request == true)
					{
						if (GetSettings().RebootRequired)
							RequestRestart();
					}
				}
			}
			catch (Exception ex)
			{
				TraceLog.Trace("Windows Updates", ex);
			}
			finally
			{
				state = WUState.Idle;
			}
		}

		/// <summary>
		/// Returns early on null or empty input. An update whose EULA acceptance or addition throws
		/// is logged and left out, and the rest install in one Install call.
		/// </summary>
		private void ApplyUpdates(List<IUpdate> updates)
		{
			TraceLog.Trace("Windows Updates", "Applying updates...");

			try
			{
				if (updates == null || updates.Count == 0)
				{
					TraceLog.Trace("Windows Updates", "No updates to install.");
					return;
				}

				TraceLog.Trace("Windows Updates", "Setting update state...");
				state = WUState.Installing;

				TraceLog.Trace("Windows Updates", "Preparing installer...");
				installer = new UpdateInstaller();

				TraceLog.Trace("Windows Updates", "Preparing installer collection...");
				installer.Updates = new UpdateCollection();

				TraceLog.Trace("Windows Updates", "Listing updates...");
				foreach (IUpdate update in updates)
				{
					try
					{
						TraceLog.Trace("Windows Updates", "Checking EULA...");
						if (update.EulaAccepted == false)
						{
							TraceLog.Trace("Windows Updates", "Accepting EULA...");
							update.AcceptEula();
						}

						TraceLog.Trace("Windows Updates", "Adding update to install: " + update.Title);
						installer.Updates.Add(update);
					}
					catch (Exception ex)
					{
						TraceLog.Trace("Windows Updates", ex);
					}
				}

				TraceLog.Trace("Windows Updates", "Installing updates...");
				installer.Install();
				TraceLog.Trace("Windows Updates", "Installation complete.");
				installer = null;

				// Reached only when Install returns without throwing.
				lastInstalled = DateTime.Now;
			}
			catch (Exception ex)
			{
				TraceLog.Trace("Windows Updates", ex);
			}
			finally
			{
				state = WUState.Idle;
			}
		}

		/// <summary>
		/// Downloads the whole list in one high-priority request; errors are logged and the caller
		/// still goes on to install.
		/// </summary>
		private void DownloadUpdates(List<IUpdate> updates)
		{
			try
			{
				if (updates == null || updates.Count == 0)
					return;

				state = WUState.Downloading;
				downloader = new UpdateDownloader();
				downloader.Updates = new UpdateCollection();
				downloader.Priority = DownloadPriority.dpHigh;
				foreach (IUpdate update in updates)
				{
					downloader.Updates.Add(update);
				}
				downloader.Download();
				downloader = null;
			}
			catch (Exception ex)
			{
				TraceLog.Trace("Windows Updates", ex);
			}
			finally
			{
				state = WUState.Idle;
			}
		}
						
		/// <summary>
		/// Linear search by UpdateID under the list's lock; returns null when the list is missing
		/// or has no match.
		/// </summary>
		private IUpdate FindUpdate(string id)
		{
			if (updatesFound != null)
			{
				lock (updatesFound)
				{
					foreach (IUpdate update in updatesFound)
					{
						if (update.Identity.UpdateID == id)
							return update;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a fresh snapshot on every call, with service state from AutomaticUpdates and the
		/// pending-reboot flag from SystemInformation.
		/// </summary>
		public WUSettings GetSettings()
		{
			WUSettings settings = new WUSettings();

			settings.ServiceEnabled = automaticUpdates.ServiceEnabled;

			SystemInformation info = new SystemInformation();
			settings.RebootRequired = info.RebootRequired;

			return settings;
		}

		/// <summary>
		/// AvailableUpdates is filled only after a search has created updatesFound; updates that
		/// fail to convert are logged and omitted.
		/// </summary>
		public WUStatus GetStatus()
		{
			WUStatus status = new WUStatus();

			status.Settings = GetSettings();
			status.State = state;
			status.LastCheckForUpdates = lastChecked;
			status.LastInstalledUpdates = lastInstalled;
			if (updatesFound != null)
			{
				status.AvailableUpdates = new List<WUUpdate>();

				lock (updatesFound)
				{
					foreach (IUpdate update in updatesFound)
					{
						try
						{
							WUUpdate item = ExtractItem(update);
							status.AvailableUpdates.Add(item);
						}
						catch (Exception ex)
						{
							TraceLog.Trace("Windows Updates", ex);
						}
					}
				}
			}

			return status;
		}

		/// <summary>
		/// Returns at once, and a call made while a phase is running is dropped without notice.
		/// </summary>
		public void CheckForUpdates(bool install, bool restart)
		{
			TraceLog.Trace("Windows Updates", "Checking for updates...");
			if (state == WUState.Idle)
			{
				Thread thread = new Thread(new ParameterizedThreadStart(FindUpdates));
				thread.Priority = ThreadPriority.Lowest;
				// A background thread does not keep the process alive when the process exits.
				thread.IsBackground = true;
				thread.Start(new bool[] {install, restart});
			}
		}

		/// <summary>
		/// Clearing the filter makes the install take every update in updatesFound.
		/// </summary>
		public void InstallAllUpdates()
		{
			updateIDsToInstall = null;
			StartInstallingUpdates();
		}

		private void StartInstallingUpdates()
		{
			if (state == WUState.Idle)
			{
				Thread thread = new Thread(new ParameterizedThreadStart(DownloadAndInstallUpdates));
				thread.Priority = ThreadPriority.Lowest;
				thread.IsBackground = true;
				// Passing false means these install paths never raise OnRebootRequest.
				thread.Start(false);
			}
		}

		/// <summary>
		/// The IDs become the filter before the thread starts; IDs absent from updatesFound simply
		/// match nothing.
		/// </summary>
		public void InstallSelectedUpdates(List<string> updateIDs)
		{
			updateIDsToInstall = updateIDs;
			StartInstallingUpdates();
		}

		#endregion methods
	}
}
