using System;
using System.Data;

using Jalderia.Common;

// Description of policy rules

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	// policy types
	[Serializable]
	public enum JalderiaPolicyType
	{
		/// <summary>
		/// Each policy type carries the component mask of the services that execute it; Unknown
		/// maps to no real component.
		/// </summary>
		[JalderiaComponentMask(JalderiaComponentFlag.Unknown)]
		Unknown					= 0,

		/// <summary>
		/// Run-always policies are marked by attribute; readers find these through reflection over
		/// the enum fields.
		/// </summary>
		[JalderiaComponentMask(JalderiaComponentFlag.Directory | JalderiaComponentFlag.EventManager | JalderiaComponentFlag.CredentialsManager)]
		[JalderiaRunAlwaysPolicy]
		Replication				= 1,

		[JalderiaComponentMask(JalderiaComponentFlag.InstallationServer)]
		Installation			= 2,

		/// <summary>
		/// Backup is handled by any of three agent kinds, combined as flags.
		/// </summary>
		[JalderiaComponentMask(JalderiaComponentFlag.Agent | JalderiaComponentFlag.EsxAgent | JalderiaComponentFlag.MbrBackupAgent)]
		Backup					= 3,

		/// <summary>
		/// Recovery shares the Unknown mask, so no component is listed as its handler.
		/// </summary>
		[JalderiaComponentMask(JalderiaComponentFlag.Unknown)]
		Recovery				= 4,

		[JalderiaComponentMask(JalderiaComponentFlag.StorageAttendant)]
		Retention				= 5,

		[JalderiaComponentMask(JalderiaComponentFlag.Directory | JalderiaComponentFlag.EsxAgent)]
		ReportAcquisition		= 6,

		[JalderiaComponentMask(JalderiaComponentFlag.ReportManager)]
		Report					= 7,

		[JalderiaComponentMask(JalderiaComponentFlag.Agent)]
		PartitionAlignment		= 8,

		[JalderiaComponentMask(JalderiaComponentFlag.ScriptAgent)]
		Script					= 9,

		[JalderiaComponentMask(JalderiaComponentFlag.EventManager)]
		[JalderiaRunAlwaysPolicy]
		Notification			= 0xA,

		[JalderiaComponentMask(JalderiaComponentFlag.Directory)]
		[JalderiaRunAlwaysPolicy]
		ComputerCrawling 		= 0xB,

		[JalderiaComponentMask(JalderiaComponentFlag.Directory)]
		[JalderiaRunAlwaysPolicy]
		ServiceOperations		= 0xC,

		[JalderiaComponentMask(JalderiaComponentFlag.EsxAgent)]
		VmPartitionAlignment	= 0xD,

		/// <summary>
		/// Attribute order does not matter; both attributes apply to the field.
		/// </summary>
		[JalderiaRunAlwaysPolicy]
		[JalderiaComponentMask(JalderiaComponentFlag.EventManager)]
		EventJournalRetention	= 0xE,
	};

	// policy rule types in policy
	[Serializable]
	public enum JalderiaPolicyRuleType
	{
		/// <summary>
		/// Values are explicit and not contiguous; new members must pick an unused number.
		/// </summary>
		Unknown					= 0,

		// predefined
		[JalderiaComponentMask(JalderiaComponentFlag.All)]
		Schedule                    = 1, // single schedule
		/// <summary>
		/// Rules marked All apply to every component.
		/// </summary>
		[JalderiaComponentMask(JalderiaComponentFlag.All)]
		ActivationEvent				= 18, // linked policy start event notification rule
		[JalderiaComponentMask(JalderiaComponentFlag.All)]
		MailRecipients				= 36, // send info about policy execution to mail

		// backup
		BackupStorage				= 2, // JalderiaStorageId
		FullProtection				= 3, // JalderiaTargetProtectionRule
		VolumeProtection			= 4, // JalderiaVolumeProtectionRule
		FileProtection				= 5, // JalderiaFileProtectionRule
		SystemStateProtection		= 6, // JalderiaSystemStateProtectionRule
		ExchangeProtection			= 7, // JalderiaExchangeProtectionRule
		BackupInterval				= 8, // JalderiaBackupIntervalRule
		VssWriterExclusion			= 9, // string[]

		/// <summary>
		/// 0x16 is 22, which sits between the decimal values used elsewhere; check hex and decimal
		/// together before reusing a number.
		/// </summary>
		EsxVmProtection				= 0x16, // JalderiaEsxVmProtectionRule
		VirtualizationSupport		= 35,

		// replication review
		ReplicationInterval			= 0xA, // JalderiaReplicationIntervalRule

		// installation
		InstallationBehavior		= 0xB, // JalderiaInstallationBehaviorRule
		RetryInstallation           = 39, // bool

		// data retention storage
		StorageMigration			= 0xC, // JalderiaStorageMigrationRule
		StorageRetention			= 0xD, // JalderiaStorageRetentionRule

		// event journal retention
		EventJournalRetention		= 0xE, // JalderiaEventJournalRetentionRule

		// report policy
		ReportStorage				= 0xF, // JalderiaReportStorageRule
		/// <summary>
		/// 0x22 is 34, directly before VirtualizationSupport at 35.
		/// </summary>
		PartitionAlignment			= 0x22, // JalderiaPartitionAliginmentRule

		// report filter
		ComputerReportFilter		= 0x18, // JalderiaComputerReportFilter
		PolicyReportFilter			= 0x19, // JalderiaPolicyReportFilter
		StorageReportFilter			= 0x1A, // JalderiaStorageReportFilter
		ReportDocumentPath			= 0x1B, // JalderiaReportDocumentPath
		ReportType					= 0x1C, // JalderiaReportType

		/// <summary>
		/// 0x10 and 0x11 are 16 and 17, just below ActivationEvent at 18.
		/// </summary>
		RebootProhibited			= 0x10,	// bool
		UninstallIfSuccess			= 0x11,	// bool

		// ESX
		VirtualDiskPath				= 0x17, // JalderiaEsxVirtualDiskPathRule

		ShutdownAfter				= 0x1D, // Agent: bool
		VmShutdownBefore			= 0x1E, // ESX Agent: bool
		VmStartupAfter				= 0x1F, // ESX Agent: bool
		/// <summary>
		/// 0x2A is 42, which falls between RepeatInterval at 41 and ComputersFilter at 43.
		/// </summary>
		VmStartupAfterIfRunning		= 0x2A, // ESX Agent: bool
		VmWaitForShutdown			= 0x20, // ESX Agent: bool
		VmPath						= 0x21, // string

		/// <summary>
		/// 0x13 to 0x15 are 19 to 21.
		/// </summary>
		ScriptFile					= 0x13, // JalderiaScriptFile
		ScriptParameters			= 0x14, // string
		ScriptOptions				= 0x15, // ScriptOption[]

		EventNotification			= 37, // JalderiaEventNotificationRule
		DomainComputerCrawling		= 38, // JalderiaComputerCrawlingRule

		ComputersOnlineTracking		= 40, // bool

		RepeatInterval				= 41, // JalderiaRepeatIntervalRule
		
		/// <summary>
		/// Number 42 is already taken by VmStartupAfterIfRunning above.
		/// </summary>
		ComputersFilter				= 43, // JalderiaSearchFilter[]
	};

	// policy rule object
	[Serializable]
	public struct JalderiaPolicyRuleInfo
	{
		// Rule id
		public Guid id;
		// Rule name. eg Replication Policy, Full Disk Backup Policy
		public string name;
		// Rule type
		public JalderiaPolicyRuleType type;
		// Is rule shared
		public bool shared;
		// Creation time. Deprecated
		public DateTime creationTime;
		// last modification time. Deprecated
		public DateTime modificationTime;
		// Parameters are standard CLR types,
		// the user of the policy rule must cast them
		public object parameters;
	};
}
