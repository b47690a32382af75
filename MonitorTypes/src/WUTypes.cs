using System;
using System.Collections.Generic;

namespace MonitorAgent.Monitor.Types
{
	public enum WUState
	{
		Idle,
		Checking,
		Downloading,
		Installing,
	}

	public enum WUUpdateSeverity
	{
		Unspecified,
		Critical,
		Important,
		Moderate,
		Low,
	}

	[Serializable]
	public class WUUpdate
	{
		public string Id;
		public string Title;
		public string Description;
		public bool IsHidden;
		public bool IsDownloaded;
		public bool IsBeta;
		public bool IsInstalled;
		public bool CanRequestUserInput;
		public bool IsMandatory;
		public bool IsUninstallable;
		public bool EulaAccepted;
		public int RevisionNumber;
		public string Severity;
		public WUUpdateSeverity SeverityType;
	}

	[Serializable]
	public class WUSettings
	{
		public bool ServiceEnabled;
		public bool RebootRequired;
	}

	[Serializable]
	public class WUStatus
	{
		public WUSettings Settings;
		public WUState State;
		public DateTime? LastCheckForUpdates;
		public DateTime? LastInstalledUpdates;
		public List<WUUpdate> AvailableUpdates;
	}
}
