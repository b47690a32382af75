namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// The type of the deployment upgrade, either Auto or Manual. If not specified, Auto is the default setting.
	/// </summary>
	[DataContract(Name="UpgradeType", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum UpgradeType {
		/// <summary>
		/// Auto is 0, which is also what an absent element yields.
		/// </summary>
		[EnumMember]
		Auto = 0,
		[EnumMember]
		Manual = 1,
	}
}
