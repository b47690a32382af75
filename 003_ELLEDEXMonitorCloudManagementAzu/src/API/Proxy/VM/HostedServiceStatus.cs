namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents the status of the cloud service.
	/// </summary>
	[DataContract(Name="Status", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum HostedServiceStatus {
		/// <summary>
		/// Only member names travel on the wire. The numbers matter only for casts and defaults.
		/// </summary>
		[EnumMember]
		Creating = 0,
		[EnumMember]
		Created = 1,
		[EnumMember]
		Deleting = 2,
		[EnumMember]
		Deleted = 3,
		[EnumMember]
		Changing = 4,
		[EnumMember]
		ResolvingDns = 5,
	}
}
