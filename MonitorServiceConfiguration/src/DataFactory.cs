using System;
using System.IO;
using System.ServiceProcess;
using Microsoft.Win32;
using MonitorAgent.Monitor.Types;

namespace ELLEDEX.Monitor.Service.Configuration
{
	/// <summary>
	/// Reads the local computer (scheduled tasks, services, hardware sensors) and registers the agent's
	/// per-user session program.
	/// </summary>
	public static class DataFactory
	{
		private const string RunKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";

		private const string SessionTaskName = "PC Monitor";

		public class ServiceStartupType
		{
			public string Name;
		}

		/// <summary>
		/// Starts the user-session program at every user's logon.
		/// </summary>
		public static void AddPCMonitorTaskToAllUsers(string application)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RunKey))
			{
				key.SetValue(SessionTaskName, application);
			}
		}

		public static void RemovePCMonitorTaskToAllUsers(bool killRunning)
		{
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(RunKey))
			{
				key.DeleteValue(SessionTaskName, false);
			}
		}

		/// <summary>
		/// The scheduled tasks stored in the system's Tasks folder.
		/// </summary>
		public static Tasks GetAllTasks()
		{
			Tasks tasks = new Tasks();
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "Tasks");
			if (Directory.Exists(folder))
			{
				foreach (string file in Directory.GetFiles(folder, "*", SearchOption.AllDirectories))
				{
					Task task = new Task();
					task.Name = Path.GetFileName(file);
					task.Path = file.Substring(folder.Length).Replace(Path.DirectorySeparatorChar, '\\');
					tasks.ExistingTasks.Add(task);
				}
			}
			return tasks;
		}

		public static ServiceStartupType GetServiceStartupType(string serviceName)
		{
			ServiceStartupType type = new ServiceStartupType();
			using (ServiceController service = new ServiceController(serviceName))
			{
				type.Name = service.StartType.ToString();
			}
			return type;
		}

		/// <summary>
		/// The hardware sensors this computer offers; none are read where no sensor library is present.
		/// </summary>
		public static HardwareInfo GetHardwareInfo()
		{
			return new HardwareInfo();
		}

		public static void CloseHardwareInfo()
		{
		}

		public static bool IsPreVistaOS()
		{
			return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major < 6;
		}

		public static decimal ConvertCelsiusToFahrenheit(decimal celsius)
		{
			return celsius * 9 / 5 + 32;
		}

		public static decimal ConvertFahrenheitToCelsius(decimal fahrenheit)
		{
			return (fahrenheit - 32) * 5 / 9;
		}
	}
}
