using System;
using System.Collections.Generic;

namespace MonitorAgent.Monitor.Types
{
	public class ADDetails
	{
	}

	public class ADGroup
	{
	}

	public class ADGroupSearchResult
	{
	}

	public class ADLockedUsers
	{
	}

	public class ADUser
	{
	}

	public class ADUserGroups
	{
	}

	public class ADUserSearchResult
	{
	}

	public class AccountDetails
	{
		public string FullName;
		public string Organization;
		public string OrganizationAddress;
		public string Country;
		public string Email;
		public VATNumber VATNumber;
		public bool CanBuyOnline;
		public bool IsSubscriber;
		public int ComputersLimit;
		public int ComputersInUse;
		public decimal DiscountPercentage;
		public DateTime? SubscriptionExpiryDate;

		public DateTime? SubscriptionExpiryDateNoTime
		{
			get { return SubscriptionExpiryDate.HasValue ? SubscriptionExpiryDate.Value.Date : (DateTime?)null; }
		}
	}

	public class AccountInfo
	{
	}

	public class AmazonAlarmDetails
	{
	}

	public class AmazonAlarms
	{
	}

	public class AmazonOverview
	{
	}

	public class AmazonRegions
	{
	}

	public class AmazonVirtualMachineInstanceDetails
	{
	}

	public class AmazonVirtualMachineInstances
	{
	}

	public class AssociatedAccount
	{
		public string AssociatedUsername;
		public List<string> ComputerIdentifiers = new List<string>();
		public bool ReadOnly;
		public bool SendNotifications;
	}

	public class AzureSubscriptionDetails
	{
	}

	public class AzureSubscriptionOverview
	{
	}

	public class AzureSubscriptionSettings
	{
		public string Name;
		public string SubscriptionId;
		public byte[] Certificate;
	}

	public class AzureSubscriptions
	{
	}

	public class AzureVirtualMachineInstanceDetails
	{
	}

	public class AzureVirtualMachineInstances
	{
	}

	public class CPUHistory
	{
	}

	/// <summary>
	/// The local computer's event logs and hard drives.
	/// </summary>
	public class ComputerDetails
	{
		public static List<EventLogSource> GetEventLogSources(bool includeLogs)
		{
			List<EventLogSource> sources = new List<EventLogSource>();
			if (includeLogs)
			{
				foreach (System.Diagnostics.EventLog log in System.Diagnostics.EventLog.GetEventLogs())
				{
					EventLogSource source = new EventLogSource();
					source.Identifier = log.Log;
					source.Name = log.LogDisplayName;
					sources.Add(source);
				}
			}
			return sources;
		}

		public static List<HardDrive> GetHardDrives()
		{
			List<HardDrive> drives = new List<HardDrive>();
			foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives())
			{
				if (drive.DriveType == System.IO.DriveType.Fixed)
				{
					HardDrive hardDrive = new HardDrive();
					hardDrive.Id = drive.Name;
					drives.Add(hardDrive);
				}
			}
			return drives;
		}
	}

	public class ComputerInformation
	{
		public string Identifier;
		public string Name;
		public string Description;
		public string Group;
		public bool IsOnline;
	}

	public class ComputerStatistics
	{
	}

	public class Counter
	{
		public string CategoryName;
		public string Name;
		public string InstanceName;
	}

	public class CounterCategories
	{
	}

	public class CounterCategory
	{
	}

	/// <summary>
	/// A performance counter and the value that raises a notification.
	/// </summary>
	public class CounterCondition
	{
		public string Name;
		public Counter Counter = new Counter();
		public ValueComparator Comparator;
		public decimal Value;

		public string GetHash()
		{
			return Counter.CategoryName + "\\" + Counter.Name + "\\" + Counter.InstanceName + Comparator + Value;
		}

		public override string ToString()
		{
			return Name;
		}
	}

	public class CounterHistory
	{
	}

	public class DbDatabases
	{
	}

	public class DbServer
	{
	}

	public class DbTables
	{
	}

	public enum ErrorType
	{
	}

	public class EventLogFilter
	{
		public string Name;
		public List<string> SourceIdentifiers = new List<string>();
		public List<string> Sources = new List<string>();
		public List<string> EventIDs = new List<string>();
		public List<string> Keywords = new List<string>();
		public List<string> ExcludedKeywords = new List<string>();
		public List<System.Diagnostics.EventLogEntryType> EventTypes = new List<System.Diagnostics.EventLogEntryType>();
		public NotificationPriority NotificationPriority;
		public bool AllowRepeatingNotifications;

		/// <summary>
		/// The filter's conditions as one text; two filters with the same text filter alike.
		/// </summary>
		public string UniqueHash()
		{
			return string.Join(",", SourceIdentifiers) + "|" + string.Join(",", Sources) + "|" + string.Join(",", EventIDs) + "|" + string.Join(",", Keywords) + "|" + string.Join(",", ExcludedKeywords) + "|" + string.Join(",", EventTypes);
		}
	}

	public class EventLogItem
	{
	}

	public class EventLogItemDetails
	{
	}

	public class EventLogSources
	{
	}

	public class ExchangeMailbox
	{
	}

	public class ExchangeMailboxMAPIConnectivity
	{
	}

	public class ExchangeMailboxProtocols
	{
	}

	public class ExchangeMailboxStatistics
	{
	}

	public class ExchangeMailboxesSearchResult
	{
	}

	public class ExchangeQueue
	{
	}

	public class ExchangeQueues
	{
	}

	public class ExchangeServerHealth
	{
	}

	public class ExchangeServers
	{
	}

	public class FanHistory
	{
	}

	public enum FeatureType
	{
	}

	public class FileContent
	{
	}

	public class FileTail
	{
	}

	public class FolderContent
	{
	}

	public class GroupPoliciesInfo
	{
	}

	public class HDDLimit
	{
		public string Id;
		public int Percentage;
	}

	public class HardDrives
	{
	}

	public class HardwareDevice
	{
		public string Identifier;
		public string Name;
		public List<HardwareValue> Values = new List<HardwareValue>();

		public override string ToString()
		{
			return Name;
		}
	}

	public class HardwareHistory
	{
	}

	public class HardwareInfo
	{
		public List<HardwareDevice> HardwareDevices = new List<HardwareDevice>();
	}

	public class HardwareParameter
	{
		public string DeviceIdentifier;
		public string ValueIdentifier;
		public ValueComparator Comparator;
		public decimal Value;
		public NotificationPriority NotificationPriority;
	}

	public class HardwareValue
	{
		public string Identifier;
		public string Name;
		public HardwareValueType Type;

		public override string ToString()
		{
			return Name;
		}
	}

	public class IISApplicationPools
	{
	}

	public class IISDetails
	{
	}

	public class IISWebSites
	{
	}

	public class IPRestriction
	{
		public string StartIP;
		public string EndIP;
		public bool IsIPv6;
		public bool AppliesToDashboard;
		public bool AppliesToWebApp;

		/// <summary>
		/// Compares two addresses of the same family byte by byte.
		/// </summary>
		public static int CompareTo(string first, string second)
		{
			byte[] a = System.Net.IPAddress.Parse(first.Trim()).GetAddressBytes();
			byte[] b = System.Net.IPAddress.Parse(second.Trim()).GetAddressBytes();
			for (int i = 0; i < a.Length; i++)
			{
				if (a[i] != b[i])
				{
					return a[i].CompareTo(b[i]);
				}
			}
			return 0;
		}
	}

	/// <summary>
	/// Which of the optional parts of a settings file to export or restore: the account and this
	/// computer's identity.
	/// </summary>
	public class ImportSettings
	{
		public bool IncludeAccount;
	}

	public class InstalledApplicationDetails
	{
	}

	public class InstalledApplications
	{
	}

	public class InstalledServices
	{
	}

	public class LoggedInUsers
	{
	}

	public class MemoryHistory
	{
	}

	public class MobileDevice
	{
		public string Identifier;
		public string Name;
		public string Description;
		public string DevicePushToken;
		public bool Active;
		public DateTime? DateAdded;
	}

	public class MobileDeviceAccessPolicy
	{
		public const string DEFAULT_ACCESS_POLICY = "";
		public List<ComputerAccessPolicy> ComputerAccessPolicy = new List<ComputerAccessPolicy>();
	}

	public class NetworkHistory
	{
	}

	public class NetworkStatuses
	{
	}

	public class NewPasswordDetails
	{
	}

	public class Notification
	{
	}

	public enum NotificationPriority
	{
		Low,
		Medium,
		High,
		Critical,
	}

	public class PaymentConfirmation
	{
		public bool Successful;
		public string Message;
	}

	public class PaymentPreview
	{
		public bool HasError;
		public string[] Message;
	}

	public class PingHistory
	{
	}

	public class PingResponse
	{
		public string Address;
		public string AliasName;
		public bool UseAlias;
		public int MaximumResponseTime;

		public string GetRuleText()
		{
			return "Response time above " + MaximumResponseTime + " ms";
		}
	}

	public class PingResponseResultHistory
	{
	}

	public class PingResponseResults
	{
	}

	public class PluginPage
	{
	}

	public class PortStatus
	{
		public string Name;
		public int Number;
		public PortProtocolType ProtocolType;
		public bool LocalComputer;
		public string RemoteComputer;
	}

	public class PortStatuses
	{
	}

	public class PowerShellState
	{
	}

	public class PrinterDetails
	{
	}

	public class Printers
	{
	}

	public class RDAgents
	{
	}

	public class ReportCollectionSettings
	{
	}

	public class Request
	{
	}

	public class Rule
	{
		public string Name;
	}

	public class RunningProcesses
	{
	}

	public class SSLCertificate
	{
	}

	public class SSLCertificates
	{
	}

	public class ScreenDetails
	{
	}

	public class Screens
	{
	}

	public class ServerInfo
	{
	}

	public class ServiceUpdateInfo
	{
	}

	public class SqlQueryBookmarks
	{
	}

	public class SqlQueryResult
	{
	}

	public class SqlServerAgent
	{
	}

	public class SqlServerAgentJobInfo
	{
	}

	public class SqlServerAgentJobsHistoryData
	{
	}

	public class SqlServerAgentLogsData
	{
	}

	public class SqlServerLogsData
	{
	}

	public class Task
	{
		public string Name;
		public string Path;
		public string Description;
	}

	public class Tasks
	{
		public List<Task> ExistingTasks = new List<Task>();
	}

	public class TemperatureHistory
	{
	}

	public class TerminalState
	{
	}

	public class TwoStepAuthenticationSettings
	{
	}

	public enum UnitOfMeasure
	{
		ISQ,
		US,
		Metric = ISQ,
		Imperial = US,
		Fahrenheit = US,
	}

	public class UserChatDetails
	{
	}

	public class UserChats
	{
	}

	public class VMwareClusterDetails
	{
	}

	public class VMwareDatacenterDetails
	{
	}

	public class VMwareHostDetails
	{
	}

	public class VMwareSearchResult
	{
	}

	public class VMwareTopology
	{
	}

	public class VMwareVirtualMachineDetails
	{
	}

	public class VMwareVirtualMachineSnapshots
	{
	}

	public class VirtualMachineDetails
	{
	}

	public class VirtualServer
	{
	}

	public class WebUrl
	{
	}

	public class WebUrls
	{
	}

	public class WebcamDetails
	{
	}

	public class XenServerHostDetails
	{
	}

	public class XenServerHosts
	{
	}

	public class XenServerVMDetails
	{
	}

	public class XenServerVMSnapshots
	{
	}

	public class XenServerVMs
	{
	}

	public class HardDrive
	{
		public string Id;

		public override string ToString()
		{
			return Id;
		}
	}

	public class EventLogSource
	{
		public string Identifier;
		public string Name;
		public bool Additional;
	}

	/// <summary>
	/// A process to watch: notify when it is running or when it is not.
	/// </summary>
	public class ProcessCondition
	{
		public string ProcessName;
		public bool NotifyWhenRunning;

		public override string ToString()
		{
			return ProcessName + (NotifyWhenRunning ? " is running" : " is not running");
		}
	}

	public class PluginInfo
	{
		public string FileName;
		public string Name;
		public string Description;
		public string Version;
		public bool Validated;
	}

	public class GroupPolicyInfo
	{
		public string Name;
		public bool HasPolicyDefined;
	}

	/// <summary>
	/// The settings a group policy imposes on the computers of its group.
	/// </summary>
	public class GroupPolicy : PCConfiguration
	{
	}

	/// <summary>
	/// A set of agent settings, each a name and its value as XML text; the form in which settings
	/// are stored, exported and imported.
	/// </summary>
	public class PCConfiguration
	{
		private static readonly string[] AccountSettings = { "AccountUsername", "AccountPassword", "ComputerIdentifier", "ComputerName", "GroupName" };

		public List<Setting> Settings = new List<Setting>();

		public class Setting
		{
			public string Name;
			public string Value;

			public Setting()
			{
			}

			public Setting(string name, string value)
			{
				Name = name;
				Value = value;
			}
		}

		public static bool IsAccountSetting(string name)
		{
			return Array.IndexOf(AccountSettings, name) >= 0;
		}

		public bool HasExtraOptionsExported()
		{
			return Settings.Exists(s => IsAccountSetting(s.Name));
		}

		public static string ConfigurationToXml(PCConfiguration config)
		{
			return XmlText.ToXml(config);
		}

		public static PCConfiguration ConfigurationFromXml(string xml)
		{
			return XmlText.FromXml<PCConfiguration>(xml);
		}
	}

	/// <summary>
	/// Writes and reads the list files (rules, conditions, filters, settings) as XML.
	/// </summary>
	public static class XmlText
	{
		public static string ToXml<T>(T value)
		{
			using (System.IO.StringWriter writer = new System.IO.StringWriter())
			{
				new System.Xml.Serialization.XmlSerializer(typeof(T)).Serialize(writer, value);
				return writer.ToString();
			}
		}

		public static T FromXml<T>(string xml)
		{
			using (System.IO.StringReader reader = new System.IO.StringReader(xml))
			{
				return (T)new System.Xml.Serialization.XmlSerializer(typeof(T)).Deserialize(reader);
			}
		}
	}

	public class Rules
	{
		public List<Rule> RuleList = new List<Rule>();

		public static string ToXml(Rules rules)
		{
			return XmlText.ToXml(rules);
		}

		public static Rules FromXml(string xml)
		{
			return XmlText.FromXml<Rules>(xml);
		}
	}

	public class CounterConditions
	{
		public List<CounterCondition> Conditions = new List<CounterCondition>();

		public static string ToXml(CounterConditions conditions)
		{
			return XmlText.ToXml(conditions);
		}

		public static CounterConditions FromXml(string xml)
		{
			return XmlText.FromXml<CounterConditions>(xml);
		}
	}

	public class EventLogFilters
	{
		public List<EventLogFilter> Filters = new List<EventLogFilter>();

		public static string ToXml(EventLogFilters filters)
		{
			return XmlText.ToXml(filters);
		}

		public static EventLogFilters FromXml(string xml)
		{
			return XmlText.FromXml<EventLogFilters>(xml);
		}
	}

	/// <summary>
	/// How a hardware value is compared with a threshold.
	/// </summary>
	public class ValueComparator
	{
		public static readonly ValueComparator[] All = { new ValueComparator(">"), new ValueComparator(">="), new ValueComparator("<"), new ValueComparator("<="), new ValueComparator("=") };

		public string Symbol;

		public ValueComparator()
		{
		}

		private ValueComparator(string symbol)
		{
			Symbol = symbol;
		}

		public override string ToString()
		{
			return Symbol;
		}

		public override bool Equals(object obj)
		{
			ValueComparator other = obj as ValueComparator;
			return other != null && other.Symbol == Symbol;
		}

		public override int GetHashCode()
		{
			return Symbol == null ? 0 : Symbol.GetHashCode();
		}
	}

	public enum PortProtocolType
	{
		TCP,
		UDP,
		Tcp = TCP,
	}

	public enum HardwareValueType
	{
		Numeric,
		Percent,
		Temperature,
		Fan,
		Percentage = Percent,
	}

	public enum ExchangeServerVersion
	{
		Mailbox2003,
		Mailbox2007,
		Mailbox2010,
		Exchange2010,
		Exchange2013,
		Exchange2016,
	}

	public enum AccessType
	{
		Allow,
		BlockLogin,
		Inherit,
	}

	public class ComputerAccessPolicy
	{
		public const string DEFAULT_COMPUTER_IDENTIFIER = "";
		public string ComputerIdentifier;
		public AccessType AccessType;
	}

	public enum ComputerFeature
	{
		CPU, Memory, IPAddress, Ping, Notes, Hardware, Network, Ports, PingResponses, HardDisks, Printers, Services, Processes,
		Certificates, WebSites, ScheduledTasks, EventLog, Users, InstalledPrograms, PerformanceCounters, WindowsUpdates, PCMonitor,
		ActiveDirectory, Exchange, SqlServer, IIS, VMware, HyperV, XenServer, Azure, Amazon, Terminal, PowerShell, UserChats,
		Lock, Logoff, Restart, ShutDown, PowerOff, Suspend, Hibernate, WakeUp, LiveScreen, WebCam, Maintenance,
	}
}
