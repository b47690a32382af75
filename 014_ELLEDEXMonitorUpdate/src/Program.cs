/*
 * Replaces the installed files with those found in the updates folder beside the executable, then
 * restarts what it stopped. With no arguments it stops the PC Monitor service, its operations-task
 * processes and the UI. With an argument, it treats args[0] as the Dashboard's process id and
 * kills only that process. Each existing file is backed up to the backup folder before being
 * overwritten, copies are retried, and on failure the copied files are restored from backup. Both
 * folders are then removed, the stopped component is started again, and every step is logged to
 * update.log, which is recreated on each run.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Collections;
using System.ServiceProcess;
using System.Threading;
using MonitorAgent.Framework.Utils;

namespace ELLEDEX.Monitor.Update
{
	class Program
	{

		enum UpgradeType
		{
			SERVICE,
			DASHBOARD
		}


		static UpgradeType upgradeType = UpgradeType.SERVICE;
		private static string StartPath
		{
			get
			{
				// CodeBase is a file URI, so it is converted to a local path before its directory
				// is taken.
				string path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

				// Callers append file and folder names straight onto this path, so it must end
				// with a directory separator.
				if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
					path += Path.DirectorySeparatorChar;

				return path;
			}
		}

		/// <summary>
		/// Kills every process named pcmontask. An exception is logged and ends the loop, leaving
		/// any remaining processes running.
		/// </summary>
		private static void KillOperationsTaskProcesses(LogFile log)
		{
			try
			{
				Process[] processes = Process.GetProcessesByName("pcmontask");
				foreach (Process process in processes)
				{
					log.Write(process.ProcessName + " found...");
					process.Kill();
					log.Write(process.ProcessName + " terminated.");
				}
			}
			catch (Exception exc)
			{
				log.Write(exc.ToString());
			}
		}

		/// <summary>
		/// Kills the process found by GetUIProcess. Returns false when none is running or when the
		/// kill throws.
		/// </summary>
		private static bool KillUIProcess()
		{
			try
			{
				Process p = GetUIProcess();

				if (p != null)
				{
					p.Kill();
					return true;
				}
			}
			catch
			{
			}
			return false;
		}
		/// <summary>
		/// id must be a decimal process id. A non-numeric id, or a process that is no longer
		/// running, throws inside the try and gives false.
		/// </summary>
		private static bool KillProcessId(string id)
		{
			try
			{
				Process p = Process.GetProcessById(Int32.Parse(id));

				if (p != null)
				{
					p.Kill();
					return true;
				}
			}
			catch
			{
			}
			return false;
		}


		/// <summary>
		/// Returns true only when at least one PCMonitorSrv process was killed. Any exception
		/// returns false, even after some processes were killed.
		/// </summary>
		private static bool KillService(LogFile log)
		{
			try
			{
				int processCount = 0;
				Process[] processes = Process.GetProcessesByName("PCMonitorSrv");
				foreach (Process process in processes)
				{
					log.Write(process.ProcessName + " found...");
					process.Kill();
					processCount++;
					log.Write(process.ProcessName + " terminated.");
				}

				return processCount > 0;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Compares process names case-insensitively through ToLower and returns the first match.
		/// </summary>
		private static Process GetUIProcess()
		{
			Process[] processes = null;
			try
			{
				processes = Process.GetProcesses();
				foreach (Process process in processes)
					if (process.ProcessName.ToLower() == "pcmonitormanager")
						return process;
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Matches the service name exactly, not its display name. Returns null when the service is
		/// absent or the service list cannot be read.
		/// </summary>
		private static ServiceController GetService()
		{
			ServiceController[] services;
			try
			{
				services = ServiceController.GetServices();
				foreach (ServiceController service in services)
					if (service.ServiceName == "PC Monitor")
						return service;
			}
			catch
			{
			}
			return null;
		}



		static void Main(string[] args)
		{
			// Passing true for replaceFile discards the previous run's log.
			string logfile = StartPath + "update.log";
			LogFile log = new LogFile(logfile, true);
			string prComd = "";  //process id of the Dashboard to terminate
			bool isDashboardTerminated = false; //assume it wasn't


			// Any argument switches to the Dashboard path, and its value is used later as the
			// process id to kill.
			if (args.Length > 0)
			{
				prComd = args[0];
				upgradeType = UpgradeType.DASHBOARD;
			}



			log.Write("PC Monitor Update ver. 3.7");
			log.Write("Updating " + (upgradeType == UpgradeType.SERVICE ? "service..." : "dashboard application..."));

			string currentPath = StartPath;
			string updatePath = StartPath + @"updates\";
			string backupPath = StartPath + @"backup\";
			ArrayList backedupFiles = new ArrayList();

			bool updateFailed = false;


			// Nothing has been stopped yet, so returning here leaves the running components
			// untouched.
			if (!IOOperations.FolderExist(updatePath))
			{
				log.Write("No updates found.");
				return;
			}


			ServiceController service = null;
			if (upgradeType == UpgradeType.SERVICE)
			{
				log.Write("Finding PC Monitor service...");

				service = GetService();

				if (service == null)
					log.Write("ERROR: Unable to find the PC Monitor service.");


				// stop service
				bool stopped = true;
				try
				{
					if (service != null)
					{
						log.Write("Stopping PC Monitor service...");
						if (service.Status != ServiceControllerStatus.Stopped)
							service.Stop();
						
						
						log.Write("Waiting for PC Monitor service to stop...");
						// If the service does not reach Stopped within 30 seconds, WaitForStatus
						// throws and the catch below falls back to killing the process.
						service.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 30));
						log.Write("PC Monitor service stopped.");
					}
				}
				catch (Exception exc)
				{
					log.Write("ERROR: " + exc.ToString());
					log.Write("Terminating PC Monitor service...");

					bool terminated = KillService(log);

					if (terminated)
					{
						Thread.Sleep(500); //give it a chance..
						// After a forced kill, the 500 ms pause takes the place of the 5 second
						// settle wait below.
						stopped = false;
					}
					else
					{
						log.Write("PC Monitor service is still running.");

						try
						{
							if (service != null)
							{
								log.Write("Starting PC Monitor service...");
								service.Start();
							}
						}
						catch
						{
						}

						// The service could not be stopped, so the update is abandoned with the
						// old files in place, after an attempt to start the service again.
						return;
					}
				}

				if (service != null)
				{
					if (stopped)
					{
						log.Write("Waiting for service to fully stop...");
						Thread.Sleep(5000);
					}
				}


				log.Write("Terminating operations task process...");
				KillOperationsTaskProcesses(log);

			}
			else if (upgradeType == UpgradeType.DASHBOARD)
			{
				log.Write("Terminating Dashboard application...");
				isDashboardTerminated = KillProcessId(prComd);
				if (isDashboardTerminated)
				{
					log.Write("Dashboard application terminated.");
				}
				else
				{
					log.Write("Dashboard application NOT terminated.");
				}
			}



			try
			{
				if (upgradeType == UpgradeType.SERVICE)
				{
					if (KillUIProcess())
					{
						log.Write("UI process terminated.");
						Thread.Sleep(5000); //give the UI a chance to die gracefully
					}
				}


				//copy new files
				string[] files = Directory.GetFiles(updatePath, "*.*", SearchOption.TopDirectoryOnly);
				// The backup folder is recreated empty, so it holds only this run's originals.
				IOOperations.DeleteFolder(backupPath, true);
				IOOperations.CreateFolder(backupPath);

				log.Write("Updating files...");
				foreach (string file in files)
				{
					// retry actually marks the file as finished. tryCount counts down from 5 and
					// the give-up branch runs once it drops below 0, so a file gets six attempts
					// with a 3 second pause after each failure.
					int tryCount = 5;
					bool retry = false;
					bool hasBackedUp = false;
					bool required = true;

					while (!retry)
					{
						try
						{
							string fileName = IOOperations.ExtractFileName(file);
							string currentFile = currentPath + fileName;
							string backupFile = backupPath + fileName;

							// This library is optional: once its attempts run out it is skipped
							// instead of failing the whole update.
							if (fileName.ToLower().Trim() == "aga.controls.dll")
							{
								required = false;
							}

							if (IOOperations.FileExists(currentFile))
							{
								// The backup is taken only once per file, so a retry after a
								// partial copy does not overwrite the backup with a damaged file.
								if (!hasBackedUp)
								{
									log.Write("Backing up file: " + currentFile + " to " + backupFile);
									File.Copy(currentFile, backupFile, true);
									hasBackedUp = true;

									// Resetting the attributes to Normal removes read-only, so the
									// overwriting copy is allowed.
									File.SetAttributes(currentFile, FileAttributes.Normal);
								}
							}
							log.Write("Copying file: " + file + " to " + currentFile);
							File.Copy(file, currentFile, true);
							retry = true;

							// The name is recorded only after a successful copy, so the restore
							// list names only files that were replaced or added.
							backedupFiles.Add(fileName);
						}
						catch (Exception exc)
						{
							tryCount--;
							if (tryCount < 0)
							{
								if (required)
								{
									throw exc;
								}
								else
								{
									log.Write("File skipped.");
									retry = true; //force an exit..
								}
							}
							log.Write("ERROR: " + exc.ToString());
							Thread.Sleep(3000); //give evrything a chance to calm down..
						}
					}
				}
			}
			catch (Exception exc)
			{
				log.Write("ERROR: " + exc.ToString());

				// A required file that kept failing stops the remaining files from being
				// processed, and the restore below undoes the copies already made.
				updateFailed = true;
				log.Write("Update failed.");
			}


			bool restoreFailed = false;
			if (updateFailed)
			{
				log.Write("Restoring files...");
				// Each recorded file is copied back from the backup; a failure is logged and the
				// loop continues.
				foreach (string backedupFile in backedupFiles)
				{
					string currentFile = currentPath + backedupFile;
					string backupFile = backupPath + backedupFile;

					try
					{
						log.Write("Restoring file: " + backupFile + " to " + currentFile);
						File.Copy(backupFile, currentFile, true);
					}
					catch (Exception exc)
					{
						restoreFailed = true;
						log.Write("ERROR: " + exc.ToString());
					}
				}
				// The backup folder is kept when any restore failed, so the originals remain on
				// disk.
				if (!restoreFailed)
				{
					IOOperations.DeleteFolder(backupPath, true);
				}
			}


			try
			{
				// After a successful restore the folder is already gone, so this mainly removes it
				// after a successful update.
				if ((IOOperations.FolderExist(backupPath)) && (!restoreFailed))
				{
					log.Write("Cleaning up backup folder...");
					IOOperations.DeleteFolder(backupPath, true);
				}
				log.Write("Cleaning up updates folder...");
				// The updates folder is removed on success and on failure alike, and errors during
				// cleanup are ignored.
				IOOperations.DeleteFolder(updatePath, true);
			}
			catch
			{
			}


			// The service is started only if it was found earlier; the Dashboard is relaunched
			// only when this run killed it.
			if (upgradeType == UpgradeType.SERVICE)
			{
				if (service != null)
				{
					log.Write("Starting PC Monitor service...");

					service.Start();
				}
			}
			else if (upgradeType == UpgradeType.DASHBOARD)
			{
				if (isDashboardTerminated)
				{
					log.Write("Starting Dashboard application...");
					try
					{
						// The Dashboard is launched from the updater's own folder.
						ProcessStartInfo startInfo = new ProcessStartInfo(StartPath + "Dashboard.exe");
						Process.Start(startInfo);
					}
					catch (Exception exc)
					{
						log.Write("An error occurred while trying to start the Dashboard application: " + exc.ToString());
					}

				}
			}

			if (!updateFailed)
			{
				log.Write("Update complete.");
			}
			else
			{
				log.Write("Update failed.");
			}
		}

	}
}
