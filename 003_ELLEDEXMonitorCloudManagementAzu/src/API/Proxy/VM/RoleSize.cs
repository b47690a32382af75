namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// The size of the virtual machine to allocate for the role.
	/// </summary>
	[DataContract(Name="RoleSize", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum RoleSize {
		/// <summary>
		/// It has the same names and numbers as InstanceSize. Sizes outside these five fail
		/// deserialization.
		/// </summary>
		[EnumMember]
		ExtraSmall = 0,
		[EnumMember]
		Small = 1,
		[EnumMember]
		Medium = 2,
		[EnumMember]
		Large = 3,
		[EnumMember]
		ExtraLarge = 4,
	}
}
