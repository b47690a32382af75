using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using MonitorAgent.Monitor.Types;

namespace ELLEDEX.Monitor.Service.Configuration
{
	/// <summary>
	/// The agent's settings. Each value is kept as XML text under its name in one settings file
	/// (RuntimeSettings.xml beside the program unless SettingsFile points elsewhere); a value is
	/// written to the file as soon as it is set and read from it when asked for.
	/// </summary>
	public static class RuntimeSettings
	{
		private static readonly object sync = new object();

		private static Dictionary<string, string> values;

		public static string SettingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RuntimeSettings.xml");

		private static string loadedFile;

		/// <summary>
		/// True once the lock option has been stored.
		/// </summary>
		public static bool HasLockSetting
		{
			get
			{
				lock (sync)
				{
					return Values.ContainsKey("EnableLock");
				}
			}
		}

		private static Dictionary<string, string> Values
		{
			get
			{
				if (values == null || loadedFile != SettingsFile)
				{
					values = new Dictionary<string, string>();
					loadedFile = SettingsFile;
					if (File.Exists(SettingsFile))
					{
						foreach (PCConfiguration.Setting setting in PCConfiguration.ConfigurationFromXml(File.ReadAllText(SettingsFile)).Settings)
						{
							values[setting.Name] = setting.Value;
						}
					}
				}
				return values;
			}
		}

		private static T GetValue<T>(string name, T defaultValue)
		{
			string text;
			lock (sync)
			{
				if (!Values.TryGetValue(name, out text))
				{
					return defaultValue;
				}
			}
			using (StringReader reader = new StringReader(text))
			{
				return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
			}
		}

		private static void SetValue<T>(string name, T value)
		{
			using (StringWriter writer = new StringWriter())
			{
				new XmlSerializer(typeof(T)).Serialize(writer, value);
				lock (sync)
				{
					Values[name] = writer.ToString();
					Save();
				}
			}
		}

		private static void Save()
		{
			PCConfiguration config = new PCConfiguration();
			foreach (KeyValuePair<string, string> pair in values)
			{
				config.Settings.Add(new PCConfiguration.Setting(pair.Key, pair.Value));
			}
			File.WriteAllText(SettingsFile, PCConfiguration.ConfigurationToXml(config));
		}

		/// <summary>
		/// The settings to export: all of them, less the account and this computer's identity
		/// unless the user chose to include them.
		/// </summary>
		public static PCConfiguration GetActiveConfiguration(ImportSettings settings)
		{
			PCConfiguration config = new PCConfiguration();
			lock (sync)
			{
				foreach (KeyValuePair<string, string> pair in Values)
				{
					if (settings.IncludeAccount || !PCConfiguration.IsAccountSetting(pair.Key))
					{
						config.Settings.Add(new PCConfiguration.Setting(pair.Key, pair.Value));
					}
				}
			}
			return config;
		}

		/// <summary>
		/// Takes over imported settings; account settings only when the user chose to restore them.
		/// </summary>
		public static void SetActiveConfiguration(PCConfiguration config, ImportSettings settings)
		{
			lock (sync)
			{
				foreach (PCConfiguration.Setting setting in config.Settings)
				{
					if (settings.IncludeAccount || !PCConfiguration.IsAccountSetting(setting.Name))
					{
						Values[setting.Name] = setting.Value;
					}
				}
				Save();
			}
		}

		public static bool ADRequireChangePasswordOnReset
		{
			get { return GetValue<bool>("ADRequireChangePasswordOnReset", false); }
			set { SetValue("ADRequireChangePasswordOnReset", value); }
		}

		public static string AccountPassword
		{
			get { return GetValue<string>("AccountPassword", string.Empty); }
			set { SetValue("AccountPassword", value); }
		}

		public static string AccountUsername
		{
			get { return GetValue<string>("AccountUsername", string.Empty); }
			set { SetValue("AccountUsername", value); }
		}

		public static bool AllowOnlyAutorizedDevices
		{
			get { return GetValue<bool>("AllowOnlyAutorizedDevices", false); }
			set { SetValue("AllowOnlyAutorizedDevices", value); }
		}

		public static bool AutoUpdate
		{
			get { return GetValue<bool>("AutoUpdate", false); }
			set { SetValue("AutoUpdate", value); }
		}

		public static int BelowCPUUsagePercentage
		{
			get { return GetValue<int>("BelowCPUUsagePercentage", 0); }
			set { SetValue("BelowCPUUsagePercentage", value); }
		}

		public static int BelowCPUUsageTimeInterval
		{
			get { return GetValue<int>("BelowCPUUsageTimeInterval", 0); }
			set { SetValue("BelowCPUUsageTimeInterval", value); }
		}

		public static int CPUUsagePercentage
		{
			get { return GetValue<int>("CPUUsagePercentage", 0); }
			set { SetValue("CPUUsagePercentage", value); }
		}

		public static int CPUUsageTimeInterval
		{
			get { return GetValue<int>("CPUUsageTimeInterval", 0); }
			set { SetValue("CPUUsageTimeInterval", value); }
		}

		/// <summary>
		/// The identifier this computer is registered under; made once and kept in the settings.
		/// </summary>
		public static string ComputerIdentifier
		{
			get
			{
				string id = GetValue<string>("ComputerIdentifier", null);
				if (id == null)
				{
					id = Guid.NewGuid().ToString();
					SetValue("ComputerIdentifier", id);
				}
				return id;
			}
		}

		public static string ComputerName
		{
			get { return GetValue<string>("ComputerName", string.Empty); }
			set { SetValue("ComputerName", value); }
		}

		public static string CustomServerAddress
		{
			get { return GetValue<string>("CustomServerAddress", string.Empty); }
			set { SetValue("CustomServerAddress", value); }
		}

		public static bool DebugLog
		{
			get { return GetValue<bool>("DebugLog", false); }
			set { SetValue("DebugLog", value); }
		}

		public static List<PingResponse> DevicesPingResponses
		{
			get { return GetValue<List<PingResponse>>("DevicesPingResponses", new List<PingResponse>()); }
			set { SetValue("DevicesPingResponses", value); }
		}

		public static bool DisableUserSessionTask
		{
			get { return GetValue<bool>("DisableUserSessionTask", false); }
			set { SetValue("DisableUserSessionTask", value); }
		}

		public static bool DisplayActiveDirectory
		{
			get { return GetValue<bool>("DisplayActiveDirectory", false); }
			set { SetValue("DisplayActiveDirectory", value); }
		}

		public static bool DisplayAmazon
		{
			get { return GetValue<bool>("DisplayAmazon", false); }
			set { SetValue("DisplayAmazon", value); }
		}

		public static bool DisplayAzure
		{
			get { return GetValue<bool>("DisplayAzure", false); }
			set { SetValue("DisplayAzure", value); }
		}

		public static bool DisplayCPU
		{
			get { return GetValue<bool>("DisplayCPU", false); }
			set { SetValue("DisplayCPU", value); }
		}

		public static bool DisplayCertificates
		{
			get { return GetValue<bool>("DisplayCertificates", false); }
			set { SetValue("DisplayCertificates", value); }
		}

		public static bool DisplayEventLog
		{
			get { return GetValue<bool>("DisplayEventLog", false); }
			set { SetValue("DisplayEventLog", value); }
		}

		public static bool DisplayExchange
		{
			get { return GetValue<bool>("DisplayExchange", false); }
			set { SetValue("DisplayExchange", value); }
		}

		public static bool DisplayHardDisks
		{
			get { return GetValue<bool>("DisplayHardDisks", false); }
			set { SetValue("DisplayHardDisks", value); }
		}

		public static bool DisplayHardwareInformation
		{
			get { return GetValue<bool>("DisplayHardwareInformation", false); }
			set { SetValue("DisplayHardwareInformation", value); }
		}

		public static bool DisplayHibernate
		{
			get { return GetValue<bool>("DisplayHibernate", false); }
			set { SetValue("DisplayHibernate", value); }
		}

		public static bool DisplayHyperV
		{
			get { return GetValue<bool>("DisplayHyperV", false); }
			set { SetValue("DisplayHyperV", value); }
		}

		public static bool DisplayIIS
		{
			get { return GetValue<bool>("DisplayIIS", false); }
			set { SetValue("DisplayIIS", value); }
		}

		public static bool DisplayIPAddress
		{
			get { return GetValue<bool>("DisplayIPAddress", false); }
			set { SetValue("DisplayIPAddress", value); }
		}

		public static bool DisplayInstalledApplications
		{
			get { return GetValue<bool>("DisplayInstalledApplications", false); }
			set { SetValue("DisplayInstalledApplications", value); }
		}

		public static bool DisplayLiveScreen
		{
			get { return GetValue<bool>("DisplayLiveScreen", false); }
			set { SetValue("DisplayLiveScreen", value); }
		}

		public static bool DisplayLock
		{
			get { return GetValue<bool>("DisplayLock", false); }
			set { SetValue("DisplayLock", value); }
		}

		public static bool DisplayLogoff
		{
			get { return GetValue<bool>("DisplayLogoff", false); }
			set { SetValue("DisplayLogoff", value); }
		}

		public static bool DisplayMaintenanceMode
		{
			get { return GetValue<bool>("DisplayMaintenanceMode", false); }
			set { SetValue("DisplayMaintenanceMode", value); }
		}

		public static bool DisplayMemory
		{
			get { return GetValue<bool>("DisplayMemory", false); }
			set { SetValue("DisplayMemory", value); }
		}

		public static bool DisplayNetwork
		{
			get { return GetValue<bool>("DisplayNetwork", false); }
			set { SetValue("DisplayNetwork", value); }
		}

		public static bool DisplayNotes
		{
			get { return GetValue<bool>("DisplayNotes", false); }
			set { SetValue("DisplayNotes", value); }
		}

		public static bool DisplayPCMonitorVersion
		{
			get { return GetValue<bool>("DisplayPCMonitorVersion", false); }
			set { SetValue("DisplayPCMonitorVersion", value); }
		}

		public static bool DisplayPerformanceCounters
		{
			get { return GetValue<bool>("DisplayPerformanceCounters", false); }
			set { SetValue("DisplayPerformanceCounters", value); }
		}

		public static bool DisplayPing
		{
			get { return GetValue<bool>("DisplayPing", false); }
			set { SetValue("DisplayPing", value); }
		}

		public static bool DisplayPingResponses
		{
			get { return GetValue<bool>("DisplayPingResponses", false); }
			set { SetValue("DisplayPingResponses", value); }
		}

		public static bool DisplayPorts
		{
			get { return GetValue<bool>("DisplayPorts", false); }
			set { SetValue("DisplayPorts", value); }
		}

		public static bool DisplayPowerOff
		{
			get { return GetValue<bool>("DisplayPowerOff", false); }
			set { SetValue("DisplayPowerOff", value); }
		}

		public static bool DisplayPowerShell
		{
			get { return GetValue<bool>("DisplayPowerShell", false); }
			set { SetValue("DisplayPowerShell", value); }
		}

		public static bool DisplayPrinters
		{
			get { return GetValue<bool>("DisplayPrinters", false); }
			set { SetValue("DisplayPrinters", value); }
		}

		public static bool DisplayProcesses
		{
			get { return GetValue<bool>("DisplayProcesses", false); }
			set { SetValue("DisplayProcesses", value); }
		}

		public static bool DisplayRestart
		{
			get { return GetValue<bool>("DisplayRestart", false); }
			set { SetValue("DisplayRestart", value); }
		}

		public static bool DisplayScheduledTasks
		{
			get { return GetValue<bool>("DisplayScheduledTasks", false); }
			set { SetValue("DisplayScheduledTasks", value); }
		}

		public static bool DisplayServices
		{
			get { return GetValue<bool>("DisplayServices", false); }
			set { SetValue("DisplayServices", value); }
		}

		public static bool DisplayShutDown
		{
			get { return GetValue<bool>("DisplayShutDown", false); }
			set { SetValue("DisplayShutDown", value); }
		}

		public static bool DisplaySqlServer
		{
			get { return GetValue<bool>("DisplaySqlServer", false); }
			set { SetValue("DisplaySqlServer", value); }
		}

		public static bool DisplaySuspend
		{
			get { return GetValue<bool>("DisplaySuspend", false); }
			set { SetValue("DisplaySuspend", value); }
		}

		public static bool DisplayTerminal
		{
			get { return GetValue<bool>("DisplayTerminal", false); }
			set { SetValue("DisplayTerminal", value); }
		}

		public static bool DisplayUserChats
		{
			get { return GetValue<bool>("DisplayUserChats", false); }
			set { SetValue("DisplayUserChats", value); }
		}

		public static bool DisplayUsers
		{
			get { return GetValue<bool>("DisplayUsers", false); }
			set { SetValue("DisplayUsers", value); }
		}

		public static bool DisplayVMware
		{
			get { return GetValue<bool>("DisplayVMware", false); }
			set { SetValue("DisplayVMware", value); }
		}

		public static bool DisplayWakeUp
		{
			get { return GetValue<bool>("DisplayWakeUp", false); }
			set { SetValue("DisplayWakeUp", value); }
		}

		public static bool DisplayWebCam
		{
			get { return GetValue<bool>("DisplayWebCam", false); }
			set { SetValue("DisplayWebCam", value); }
		}

		public static bool DisplayWebSites
		{
			get { return GetValue<bool>("DisplayWebSites", false); }
			set { SetValue("DisplayWebSites", value); }
		}

		public static bool DisplayWindowsUpdates
		{
			get { return GetValue<bool>("DisplayWindowsUpdates", false); }
			set { SetValue("DisplayWindowsUpdates", value); }
		}

		public static bool DisplayXenServer
		{
			get { return GetValue<bool>("DisplayXenServer", false); }
			set { SetValue("DisplayXenServer", value); }
		}

		public static string EmailAccountPassword
		{
			get { return GetValue<string>("EmailAccountPassword", string.Empty); }
			set { SetValue("EmailAccountPassword", value); }
		}

		public static string EmailAccountUsername
		{
			get { return GetValue<string>("EmailAccountUsername", string.Empty); }
			set { SetValue("EmailAccountUsername", value); }
		}

		public static bool EmailFilesEnabled
		{
			get { return GetValue<bool>("EmailFilesEnabled", false); }
			set { SetValue("EmailFilesEnabled", value); }
		}

		public static string EmailFromEmailAddress
		{
			get { return GetValue<string>("EmailFromEmailAddress", string.Empty); }
			set { SetValue("EmailFromEmailAddress", value); }
		}

		public static string EmailFromName
		{
			get { return GetValue<string>("EmailFromName", string.Empty); }
			set { SetValue("EmailFromName", value); }
		}

		public static string EmailServerAddress
		{
			get { return GetValue<string>("EmailServerAddress", string.Empty); }
			set { SetValue("EmailServerAddress", value); }
		}

		public static int EmailServerPort
		{
			get { return GetValue<int>("EmailServerPort", 0); }
			set { SetValue("EmailServerPort", value); }
		}

		public static bool EmailUseSSL
		{
			get { return GetValue<bool>("EmailUseSSL", false); }
			set { SetValue("EmailUseSSL", value); }
		}

		public static bool EnableHibernate
		{
			get { return GetValue<bool>("EnableHibernate", false); }
			set { SetValue("EnableHibernate", value); }
		}

		public static bool EnableLiveScreen
		{
			get { return GetValue<bool>("EnableLiveScreen", false); }
			set { SetValue("EnableLiveScreen", value); }
		}

		public static bool EnableLock
		{
			get { return GetValue<bool>("EnableLock", false); }
			set { SetValue("EnableLock", value); }
		}

		public static bool EnableLogoff
		{
			get { return GetValue<bool>("EnableLogoff", false); }
			set { SetValue("EnableLogoff", value); }
		}

		public static bool EnablePagerDuty
		{
			get { return GetValue<bool>("EnablePagerDuty", false); }
			set { SetValue("EnablePagerDuty", value); }
		}

		public static bool EnablePowerOff
		{
			get { return GetValue<bool>("EnablePowerOff", false); }
			set { SetValue("EnablePowerOff", value); }
		}

		public static bool EnableRestart
		{
			get { return GetValue<bool>("EnableRestart", false); }
			set { SetValue("EnableRestart", value); }
		}

		public static bool EnableShutDown
		{
			get { return GetValue<bool>("EnableShutDown", false); }
			set { SetValue("EnableShutDown", value); }
		}

		public static bool EnableSuspend
		{
			get { return GetValue<bool>("EnableSuspend", false); }
			set { SetValue("EnableSuspend", value); }
		}

		public static bool EnableSyslog
		{
			get { return GetValue<bool>("EnableSyslog", false); }
			set { SetValue("EnableSyslog", value); }
		}

		public static bool EnableSyslogDiskReport
		{
			get { return GetValue<bool>("EnableSyslogDiskReport", false); }
			set { SetValue("EnableSyslogDiskReport", value); }
		}

		public static bool EnableSyslogMemoryReport
		{
			get { return GetValue<bool>("EnableSyslogMemoryReport", false); }
			set { SetValue("EnableSyslogMemoryReport", value); }
		}

		public static bool EnableSyslogNetworkReport
		{
			get { return GetValue<bool>("EnableSyslogNetworkReport", false); }
			set { SetValue("EnableSyslogNetworkReport", value); }
		}

		public static bool EnableSyslogPingReport
		{
			get { return GetValue<bool>("EnableSyslogPingReport", false); }
			set { SetValue("EnableSyslogPingReport", value); }
		}

		public static bool EnableSyslogPingResponseReport
		{
			get { return GetValue<bool>("EnableSyslogPingResponseReport", false); }
			set { SetValue("EnableSyslogPingResponseReport", value); }
		}

		public static bool EnableSyslogProcessorReport
		{
			get { return GetValue<bool>("EnableSyslogProcessorReport", false); }
			set { SetValue("EnableSyslogProcessorReport", value); }
		}

		public static bool EnableSyslogReport
		{
			get { return GetValue<bool>("EnableSyslogReport", false); }
			set { SetValue("EnableSyslogReport", value); }
		}

		public static bool EnableSyslogUsersReport
		{
			get { return GetValue<bool>("EnableSyslogUsersReport", false); }
			set { SetValue("EnableSyslogUsersReport", value); }
		}

		public static bool EnableUserChat
		{
			get { return GetValue<bool>("EnableUserChat", false); }
			set { SetValue("EnableUserChat", value); }
		}

		public static bool EnableUserSupportRequest
		{
			get { return GetValue<bool>("EnableUserSupportRequest", false); }
			set { SetValue("EnableUserSupportRequest", value); }
		}

		public static bool EnableWebCam
		{
			get { return GetValue<bool>("EnableWebCam", false); }
			set { SetValue("EnableWebCam", value); }
		}

		public static bool ErrorReporting
		{
			get { return GetValue<bool>("ErrorReporting", false); }
			set { SetValue("ErrorReporting", value); }
		}

		public static List<EventLogFilter> EventLogFilters
		{
			get { return GetValue<List<EventLogFilter>>("EventLogFilters", new List<EventLogFilter>()); }
			set { SetValue("EventLogFilters", value); }
		}

		public static int EventsPerPage
		{
			get { return GetValue<int>("EventsPerPage", 0); }
			set { SetValue("EventsPerPage", value); }
		}

		public static string ExchangeServerName
		{
			get { return GetValue<string>("ExchangeServerName", string.Empty); }
			set { SetValue("ExchangeServerName", value); }
		}

		public static string ExchangeServerPassword
		{
			get { return GetValue<string>("ExchangeServerPassword", string.Empty); }
			set { SetValue("ExchangeServerPassword", value); }
		}

		public static string ExchangeServerUsername
		{
			get { return GetValue<string>("ExchangeServerUsername", string.Empty); }
			set { SetValue("ExchangeServerUsername", value); }
		}

		public static ExchangeServerVersion ExchangeServerVersion
		{
			get { return GetValue<ExchangeServerVersion>("ExchangeServerVersion", default(ExchangeServerVersion)); }
			set { SetValue("ExchangeServerVersion", value); }
		}

		public static bool ExcludeKnownSystemProcesses
		{
			get { return GetValue<bool>("ExcludeKnownSystemProcesses", false); }
			set { SetValue("ExcludeKnownSystemProcesses", value); }
		}

		public static bool FileBrowsingEnabled
		{
			get { return GetValue<bool>("FileBrowsingEnabled", false); }
			set { SetValue("FileBrowsingEnabled", value); }
		}

		public static bool FileBrowsingIncludeHiddenFiles
		{
			get { return GetValue<bool>("FileBrowsingIncludeHiddenFiles", false); }
			set { SetValue("FileBrowsingIncludeHiddenFiles", value); }
		}

		public static bool FileBrowsingIncludeHiddenFolders
		{
			get { return GetValue<bool>("FileBrowsingIncludeHiddenFolders", false); }
			set { SetValue("FileBrowsingIncludeHiddenFolders", value); }
		}

		public static bool FileDeleteEnabled
		{
			get { return GetValue<bool>("FileDeleteEnabled", false); }
			set { SetValue("FileDeleteEnabled", value); }
		}

		public static bool FilePreviewEnabled
		{
			get { return GetValue<bool>("FilePreviewEnabled", false); }
			set { SetValue("FilePreviewEnabled", value); }
		}

		public static bool ForceHibernate
		{
			get { return GetValue<bool>("ForceHibernate", false); }
			set { SetValue("ForceHibernate", value); }
		}

		public static bool ForceLogoff
		{
			get { return GetValue<bool>("ForceLogoff", false); }
			set { SetValue("ForceLogoff", value); }
		}

		public static bool ForcePowerOff
		{
			get { return GetValue<bool>("ForcePowerOff", false); }
			set { SetValue("ForcePowerOff", value); }
		}

		public static bool ForceRestart
		{
			get { return GetValue<bool>("ForceRestart", false); }
			set { SetValue("ForceRestart", value); }
		}

		public static bool ForceShutDown
		{
			get { return GetValue<bool>("ForceShutDown", false); }
			set { SetValue("ForceShutDown", value); }
		}

		public static bool ForceSuspend
		{
			get { return GetValue<bool>("ForceSuspend", false); }
			set { SetValue("ForceSuspend", value); }
		}

		public static string GroupName
		{
			get { return GetValue<string>("GroupName", string.Empty); }
			set { SetValue("GroupName", value); }
		}

		public static List<HDDLimit> HDDList
		{
			get { return GetValue<List<HDDLimit>>("HDDList", new List<HDDLimit>()); }
			set { SetValue("HDDList", value); }
		}

		public static List<HardwareParameter> HardwareParameters
		{
			get { return GetValue<List<HardwareParameter>>("HardwareParameters", new List<HardwareParameter>()); }
			set { SetValue("HardwareParameters", value); }
		}

		public static bool IncreaseProcessPriority
		{
			get { return GetValue<bool>("IncreaseProcessPriority", false); }
			set { SetValue("IncreaseProcessPriority", value); }
		}

		public static bool KeepHardwareHistory
		{
			get { return GetValue<bool>("KeepHardwareHistory", false); }
			set { SetValue("KeepHardwareHistory", value); }
		}

		public static bool KeepPerformanceCountersHistory
		{
			get { return GetValue<bool>("KeepPerformanceCountersHistory", false); }
			set { SetValue("KeepPerformanceCountersHistory", value); }
		}

		public static int LowMemoryPercentage
		{
			get { return GetValue<int>("LowMemoryPercentage", 0); }
			set { SetValue("LowMemoryPercentage", value); }
		}

		public static string MaintenanceSchedule
		{
			get { return GetValue<string>("MaintenanceSchedule", string.Empty); }
			set { SetValue("MaintenanceSchedule", value); }
		}

		public static List<MobileDevice> MobileDevices
		{
			get { return GetValue<List<MobileDevice>>("MobileDevices", new List<MobileDevice>()); }
			set { SetValue("MobileDevices", value); }
		}

		public static bool MonitorAD
		{
			get { return GetValue<bool>("MonitorAD", false); }
			set { SetValue("MonitorAD", value); }
		}

		public static bool MonitorExchange
		{
			get { return GetValue<bool>("MonitorExchange", false); }
			set { SetValue("MonitorExchange", value); }
		}

		public static bool MonitorHyperV
		{
			get { return GetValue<bool>("MonitorHyperV", false); }
			set { SetValue("MonitorHyperV", value); }
		}

		public static bool MonitorPing
		{
			get { return GetValue<bool>("MonitorPing", false); }
			set { SetValue("MonitorPing", value); }
		}

		public static bool MonitorSqlServer
		{
			get { return GetValue<bool>("MonitorSqlServer", false); }
			set { SetValue("MonitorSqlServer", value); }
		}

		public static bool MonitorVMware
		{
			get { return GetValue<bool>("MonitorVMware", false); }
			set { SetValue("MonitorVMware", value); }
		}

		public static string[] NetworkInterfaces
		{
			get { return GetValue<string[]>("NetworkInterfaces", null); }
			set { SetValue("NetworkInterfaces", value); }
		}

		public static int NotificationOnSSLCertificateExpirationDays
		{
			get { return GetValue<int>("NotificationOnSSLCertificateExpirationDays", 0); }
			set { SetValue("NotificationOnSSLCertificateExpirationDays", value); }
		}

		public static int NotificationOnServiceStopMinutes
		{
			get { return GetValue<int>("NotificationOnServiceStopMinutes", 0); }
			set { SetValue("NotificationOnServiceStopMinutes", value); }
		}

		public static int NotificationOnWebSiteNotAvailableMinutes
		{
			get { return GetValue<int>("NotificationOnWebSiteNotAvailableMinutes", 0); }
			set { SetValue("NotificationOnWebSiteNotAvailableMinutes", value); }
		}

		public static bool OptimizeMemory
		{
			get { return GetValue<bool>("OptimizeMemory", false); }
			set { SetValue("OptimizeMemory", value); }
		}

		public static bool PagerDutyCriticalNotifications
		{
			get { return GetValue<bool>("PagerDutyCriticalNotifications", false); }
			set { SetValue("PagerDutyCriticalNotifications", value); }
		}

		public static bool PagerDutyElevatedNotifications
		{
			get { return GetValue<bool>("PagerDutyElevatedNotifications", false); }
			set { SetValue("PagerDutyElevatedNotifications", value); }
		}

		public static bool PagerDutyLowNotifications
		{
			get { return GetValue<bool>("PagerDutyLowNotifications", false); }
			set { SetValue("PagerDutyLowNotifications", value); }
		}

		public static bool PagerDutyNormalNotifications
		{
			get { return GetValue<bool>("PagerDutyNormalNotifications", false); }
			set { SetValue("PagerDutyNormalNotifications", value); }
		}

		public static string PagerDutyServiceKey
		{
			get { return GetValue<string>("PagerDutyServiceKey", string.Empty); }
			set { SetValue("PagerDutyServiceKey", value); }
		}

		public static List<CounterCondition> PerformanceCounterConditions
		{
			get { return GetValue<List<CounterCondition>>("PerformanceCounterConditions", new List<CounterCondition>()); }
			set { SetValue("PerformanceCounterConditions", value); }
		}

		public static List<Counter> PerformanceCounters
		{
			get { return GetValue<List<Counter>>("PerformanceCounters", new List<Counter>()); }
			set { SetValue("PerformanceCounters", value); }
		}

		public static string PingServer
		{
			get { return GetValue<string>("PingServer", string.Empty); }
			set { SetValue("PingServer", value); }
		}

		public static bool PluginDebugLog
		{
			get { return GetValue<bool>("PluginDebugLog", false); }
			set { SetValue("PluginDebugLog", value); }
		}

		public static List<PluginInfo> Plugins
		{
			get { return GetValue<List<PluginInfo>>("Plugins", new List<PluginInfo>()); }
			set { SetValue("Plugins", value); }
		}

		public static int PortInterval
		{
			get { return GetValue<int>("PortInterval", 0); }
			set { SetValue("PortInterval", value); }
		}

		public static List<PortStatus> PortList
		{
			get { return GetValue<List<PortStatus>>("PortList", new List<PortStatus>()); }
			set { SetValue("PortList", value); }
		}

		public static bool PowerShellUserImpersonation
		{
			get { return GetValue<bool>("PowerShellUserImpersonation", false); }
			set { SetValue("PowerShellUserImpersonation", value); }
		}

		public static string PowerShellUserImpersonationDomain
		{
			get { return GetValue<string>("PowerShellUserImpersonationDomain", string.Empty); }
			set { SetValue("PowerShellUserImpersonationDomain", value); }
		}

		public static string PowerShellUserImpersonationPassword
		{
			get { return GetValue<string>("PowerShellUserImpersonationPassword", string.Empty); }
			set { SetValue("PowerShellUserImpersonationPassword", value); }
		}

		public static string PowerShellUserImpersonationUsername
		{
			get { return GetValue<string>("PowerShellUserImpersonationUsername", string.Empty); }
			set { SetValue("PowerShellUserImpersonationUsername", value); }
		}

		public static List<ProcessCondition> ProcessConditions
		{
			get { return GetValue<List<ProcessCondition>>("ProcessConditions", new List<ProcessCondition>()); }
			set { SetValue("ProcessConditions", value); }
		}

		public static string ProxyServerName
		{
			get { return GetValue<string>("ProxyServerName", string.Empty); }
			set { SetValue("ProxyServerName", value); }
		}

		public static string ProxyServerPassword
		{
			get { return GetValue<string>("ProxyServerPassword", string.Empty); }
			set { SetValue("ProxyServerPassword", value); }
		}

		public static int ProxyServerPort
		{
			get { return GetValue<int>("ProxyServerPort", 0); }
			set { SetValue("ProxyServerPort", value); }
		}

		public static string ProxyServerUsername
		{
			get { return GetValue<string>("ProxyServerUsername", string.Empty); }
			set { SetValue("ProxyServerUsername", value); }
		}

		public static List<Rule> Rules
		{
			get { return GetValue<List<Rule>>("Rules", new List<Rule>()); }
			set { SetValue("Rules", value); }
		}

		public static List<SSLCertificate> SSLCertificates
		{
			get { return GetValue<List<SSLCertificate>>("SSLCertificates", new List<SSLCertificate>()); }
			set { SetValue("SSLCertificates", value); }
		}

		public static string[] ScheduledTasks
		{
			get { return GetValue<string[]>("ScheduledTasks", null); }
			set { SetValue("ScheduledTasks", value); }
		}

		public static bool SendNotificationOnADUserLocked
		{
			get { return GetValue<bool>("SendNotificationOnADUserLocked", false); }
			set { SetValue("SendNotificationOnADUserLocked", value); }
		}

		public static bool SendNotificationOnApplicationInstall
		{
			get { return GetValue<bool>("SendNotificationOnApplicationInstall", false); }
			set { SetValue("SendNotificationOnApplicationInstall", value); }
		}

		public static bool SendNotificationOnApplicationUninstall
		{
			get { return GetValue<bool>("SendNotificationOnApplicationUninstall", false); }
			set { SetValue("SendNotificationOnApplicationUninstall", value); }
		}

		public static bool SendNotificationOnBelowCPUUsage
		{
			get { return GetValue<bool>("SendNotificationOnBelowCPUUsage", false); }
			set { SetValue("SendNotificationOnBelowCPUUsage", value); }
		}

		public static bool SendNotificationOnCPUUsage
		{
			get { return GetValue<bool>("SendNotificationOnCPUUsage", false); }
			set { SetValue("SendNotificationOnCPUUsage", value); }
		}

		public static bool SendNotificationOnDevicesPingResponses
		{
			get { return GetValue<bool>("SendNotificationOnDevicesPingResponses", false); }
			set { SetValue("SendNotificationOnDevicesPingResponses", value); }
		}

		public static bool SendNotificationOnEventLogFilters
		{
			get { return GetValue<bool>("SendNotificationOnEventLogFilters", false); }
			set { SetValue("SendNotificationOnEventLogFilters", value); }
		}

		public static bool SendNotificationOnHardware
		{
			get { return GetValue<bool>("SendNotificationOnHardware", false); }
			set { SetValue("SendNotificationOnHardware", value); }
		}

		public static bool SendNotificationOnIISAppPoolStop
		{
			get { return GetValue<bool>("SendNotificationOnIISAppPoolStop", false); }
			set { SetValue("SendNotificationOnIISAppPoolStop", value); }
		}

		public static bool SendNotificationOnIISWebSiteStop
		{
			get { return GetValue<bool>("SendNotificationOnIISWebSiteStop", false); }
			set { SetValue("SendNotificationOnIISWebSiteStop", value); }
		}

		public static bool SendNotificationOnLowBattery
		{
			get { return GetValue<bool>("SendNotificationOnLowBattery", false); }
			set { SetValue("SendNotificationOnLowBattery", value); }
		}

		public static bool SendNotificationOnLowHDDSpace
		{
			get { return GetValue<bool>("SendNotificationOnLowHDDSpace", false); }
			set { SetValue("SendNotificationOnLowHDDSpace", value); }
		}

		public static bool SendNotificationOnLowMemory
		{
			get { return GetValue<bool>("SendNotificationOnLowMemory", false); }
			set { SetValue("SendNotificationOnLowMemory", value); }
		}

		public static bool SendNotificationOnPerformanceCounters
		{
			get { return GetValue<bool>("SendNotificationOnPerformanceCounters", false); }
			set { SetValue("SendNotificationOnPerformanceCounters", value); }
		}

		public static bool SendNotificationOnPortNotAccessible
		{
			get { return GetValue<bool>("SendNotificationOnPortNotAccessible", false); }
			set { SetValue("SendNotificationOnPortNotAccessible", value); }
		}

		public static bool SendNotificationOnProcesses
		{
			get { return GetValue<bool>("SendNotificationOnProcesses", false); }
			set { SetValue("SendNotificationOnProcesses", value); }
		}

		public static bool SendNotificationOnSSLCertificateExpiration
		{
			get { return GetValue<bool>("SendNotificationOnSSLCertificateExpiration", false); }
			set { SetValue("SendNotificationOnSSLCertificateExpiration", value); }
		}

		public static bool SendNotificationOnServiceStop
		{
			get { return GetValue<bool>("SendNotificationOnServiceStop", false); }
			set { SetValue("SendNotificationOnServiceStop", value); }
		}

		public static bool SendNotificationOnShutDown
		{
			get { return GetValue<bool>("SendNotificationOnShutDown", false); }
			set { SetValue("SendNotificationOnShutDown", value); }
		}

		public static bool SendNotificationOnStartUp
		{
			get { return GetValue<bool>("SendNotificationOnStartUp", false); }
			set { SetValue("SendNotificationOnStartUp", value); }
		}

		public static bool SendNotificationOnSuspend
		{
			get { return GetValue<bool>("SendNotificationOnSuspend", false); }
			set { SetValue("SendNotificationOnSuspend", value); }
		}

		public static bool SendNotificationOnUSBDeviceInsert
		{
			get { return GetValue<bool>("SendNotificationOnUSBDeviceInsert", false); }
			set { SetValue("SendNotificationOnUSBDeviceInsert", value); }
		}

		public static bool SendNotificationOnUSBDeviceRemove
		{
			get { return GetValue<bool>("SendNotificationOnUSBDeviceRemove", false); }
			set { SetValue("SendNotificationOnUSBDeviceRemove", value); }
		}

		public static bool SendNotificationOnUserLogin
		{
			get { return GetValue<bool>("SendNotificationOnUserLogin", false); }
			set { SetValue("SendNotificationOnUserLogin", value); }
		}

		public static bool SendNotificationOnUserLogout
		{
			get { return GetValue<bool>("SendNotificationOnUserLogout", false); }
			set { SetValue("SendNotificationOnUserLogout", value); }
		}

		public static bool SendNotificationOnWakeUp
		{
			get { return GetValue<bool>("SendNotificationOnWakeUp", false); }
			set { SetValue("SendNotificationOnWakeUp", value); }
		}

		public static bool SendNotificationOnWebSiteNotAvailable
		{
			get { return GetValue<bool>("SendNotificationOnWebSiteNotAvailable", false); }
			set { SetValue("SendNotificationOnWebSiteNotAvailable", value); }
		}

		public static bool SendNotificationOnWindowsUpdates
		{
			get { return GetValue<bool>("SendNotificationOnWindowsUpdates", false); }
			set { SetValue("SendNotificationOnWindowsUpdates", value); }
		}

		public static bool SendNotificationWhenIPChanged
		{
			get { return GetValue<bool>("SendNotificationWhenIPChanged", false); }
			set { SetValue("SendNotificationWhenIPChanged", value); }
		}

		public static bool SendNotificationWhenOffline
		{
			get { return GetValue<bool>("SendNotificationWhenOffline", false); }
			set { SetValue("SendNotificationWhenOffline", value); }
		}

		public static string[] Services
		{
			get { return GetValue<string[]>("Services", null); }
			set { SetValue("Services", value); }
		}

		public static string SqlServerInstanceName
		{
			get { return GetValue<string>("SqlServerInstanceName", string.Empty); }
			set { SetValue("SqlServerInstanceName", value); }
		}

		public static string SqlServerPassword
		{
			get { return GetValue<string>("SqlServerPassword", string.Empty); }
			set { SetValue("SqlServerPassword", value); }
		}

		public static string SqlServerServerName
		{
			get { return GetValue<string>("SqlServerServerName", string.Empty); }
			set { SetValue("SqlServerServerName", value); }
		}

		public static bool SqlServerShowSystemDatabases
		{
			get { return GetValue<bool>("SqlServerShowSystemDatabases", false); }
			set { SetValue("SqlServerShowSystemDatabases", value); }
		}

		public static bool SqlServerUseWindowsAuthentication
		{
			get { return GetValue<bool>("SqlServerUseWindowsAuthentication", false); }
			set { SetValue("SqlServerUseWindowsAuthentication", value); }
		}

		public static string SqlServerUsername
		{
			get { return GetValue<string>("SqlServerUsername", string.Empty); }
			set { SetValue("SqlServerUsername", value); }
		}

		public static int SyslogPort
		{
			get { return GetValue<int>("SyslogPort", 0); }
			set { SetValue("SyslogPort", value); }
		}

		public static int SyslogReportIntervalMinutes
		{
			get { return GetValue<int>("SyslogReportIntervalMinutes", 0); }
			set { SetValue("SyslogReportIntervalMinutes", value); }
		}

		public static string SyslogServer
		{
			get { return GetValue<string>("SyslogServer", string.Empty); }
			set { SetValue("SyslogServer", value); }
		}

		public static UnitOfMeasure UnitOfMeasure
		{
			get { return GetValue<UnitOfMeasure>("UnitOfMeasure", default(UnitOfMeasure)); }
			set { SetValue("UnitOfMeasure", value); }
		}

		public static List<WebUrl> Urls
		{
			get { return GetValue<List<WebUrl>>("Urls", new List<WebUrl>()); }
			set { SetValue("Urls", value); }
		}

		public static bool UseCustomServer
		{
			get { return GetValue<bool>("UseCustomServer", false); }
			set { SetValue("UseCustomServer", value); }
		}

		public static bool UseDefaultSystemProxySettings
		{
			get { return GetValue<bool>("UseDefaultSystemProxySettings", false); }
			set { SetValue("UseDefaultSystemProxySettings", value); }
		}

		public static bool UseHighPriority
		{
			get { return GetValue<bool>("UseHighPriority", false); }
			set { SetValue("UseHighPriority", value); }
		}

		public static bool UseProxyServer
		{
			get { return GetValue<bool>("UseProxyServer", false); }
			set { SetValue("UseProxyServer", value); }
		}

		public static string VMwareServerName
		{
			get { return GetValue<string>("VMwareServerName", string.Empty); }
			set { SetValue("VMwareServerName", value); }
		}

		public static string VMwareServerPassword
		{
			get { return GetValue<string>("VMwareServerPassword", string.Empty); }
			set { SetValue("VMwareServerPassword", value); }
		}

		public static string VMwareServerUsername
		{
			get { return GetValue<string>("VMwareServerUsername", string.Empty); }
			set { SetValue("VMwareServerUsername", value); }
		}

		public static bool WakeOnWANOverInternet
		{
			get { return GetValue<bool>("WakeOnWANOverInternet", false); }
			set { SetValue("WakeOnWANOverInternet", value); }
		}

		public static int WakeOnWANOverInternetPort
		{
			get { return GetValue<int>("WakeOnWANOverInternetPort", 0); }
			set { SetValue("WakeOnWANOverInternetPort", value); }
		}

		public static bool ZipEmailedFile
		{
			get { return GetValue<bool>("ZipEmailedFile", false); }
			set { SetValue("ZipEmailedFile", value); }
		}
	}
}
