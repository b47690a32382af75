namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// The state of the current upgrade domain.
	/// </summary>
	[DataContract(Name="CurrentUpgradeDomainState", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum UpgradeDomainState {
		/// <summary>
		/// Before is 0, so an absent state reads as Before.
		/// </summary>
		[EnumMember]
		Before = 0,
		[EnumMember]
		During = 1,
	}
}
