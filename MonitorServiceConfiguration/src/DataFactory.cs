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
		/// The folder where the kernel lists its hardware monitoring chips.
		/// </summary>
		public static string HardwareMonitorFolder = "/sys/class/hwmon";

		/// <summary>
		/// The hardware sensors this computer offers, as a sensor library lists them: the processor's
		/// load in total and per core (/proc/stat), the memory's load (/proc/meminfo), and the
		/// temperatures and fans of each monitoring chip.
		/// </summary>
		public static HardwareInfo GetHardwareInfo()
		{
			HardwareInfo info = new HardwareInfo();
			HardwareDevice processor = new HardwareDevice { Identifier = "/proc/stat", Name = "Processor" };
			string model = Array.Find(File.ReadAllLines("/proc/cpuinfo"), line => line.StartsWith("model name"));
			if (model != null)
			{
				processor.Name = model.Substring(model.IndexOf(':') + 1).Trim();
			}
			foreach (string line in File.ReadAllLines("/proc/stat"))
			{
				string id = line.Split(' ')[0];
				if (id.StartsWith("cpu"))
				{
					processor.Values.Add(new HardwareValue { Identifier = id, Name = id == "cpu" ? "CPU Total" : "CPU Core #" + (int.Parse(id.Substring(3)) + 1), Type = HardwareValueType.Percent });
				}
			}
			info.HardwareDevices.Add(processor);
			if (Array.Exists(File.ReadAllLines("/proc/meminfo"), line => line.StartsWith("MemAvailable:")))
			{
				HardwareDevice memory = new HardwareDevice { Identifier = "/proc/meminfo", Name = "Memory" };
				memory.Values.Add(new HardwareValue { Identifier = "load", Name = "Memory", Type = HardwareValueType.Percent });
				info.HardwareDevices.Add(memory);
			}
			if (Directory.Exists(HardwareMonitorFolder))
			{
				foreach (string chip in Directory.GetDirectories(HardwareMonitorFolder))
				{
					HardwareDevice device = new HardwareDevice { Identifier = chip, Name = File.ReadAllText(Path.Combine(chip, "name")).Trim() };
					foreach (string input in Directory.GetFiles(chip, "*_input"))
					{
						string id = Path.GetFileName(input).Replace("_input", string.Empty);
						string label = Path.Combine(chip, id + "_label");
						if (id.StartsWith("temp") || id.StartsWith("fan"))
						{
							device.Values.Add(new HardwareValue { Identifier = id, Name = File.Exists(label) ? File.ReadAllText(label).Trim() : id, Type = id.StartsWith("temp") ? HardwareValueType.Temperature : HardwareValueType.Fan });
						}
					}
					if (device.Values.Count > 0)
					{
						info.HardwareDevices.Add(device);
					}
				}
			}
			return info;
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
