namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents the upgrade status.
	/// </summary>
	[DataContract(Name="UpgradeStatus", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal class UpgradeStatus {
		/// <summary>
		/// An absent UpgradeStatus element leaves the Deployment property null. An absent child
		/// element here reads as Auto, Before or 0, which cannot be told apart from values actually
		/// sent.
		/// </summary>
		private UpgradeType upgradeType;
		private UpgradeDomainState currentUpgradeDomainState;
		/// <summary>
		/// This is a plain int with no range check, so any number the service sends is kept.
		/// </summary>
		private int currentUpgradeDomain;
		
		/// <summary>
		/// The type of upgrade. The value is "Auto" or "Manual".
		/// </summary>
		[DataMember(Name="UpgradeType", Order=0)]
		public UpgradeType UpgradeType
		{
			get { return this.upgradeType; }
			set { this.upgradeType = value; }
		}
		
		/// <summary>
		/// The state of the current upgrade domain. The value is "Before" or "During".
		/// </summary>
		[DataMember(Name="CurrentUpgradeDomainState", Order=1)]
		public UpgradeDomainState CurrentUpgradeDomainState
		{
			get { return this.currentUpgradeDomainState; }
			set { this.currentUpgradeDomainState = value; }
		}
		
		/// <summary>
		/// Gets the upgraded domain value.
		/// </summary>
		[DataMember(Name="CurrentUpgradeDomain", Order=2)]
		public int CurrentUpgradeDomain
		{
			get { return this.currentUpgradeDomain; }
			set { this.currentUpgradeDomain = value; }
		}
	}
}
