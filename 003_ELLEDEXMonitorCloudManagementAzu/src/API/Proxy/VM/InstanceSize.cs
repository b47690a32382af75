namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// The size of the virtual machine to allocate for the role.
	/// </summary>
	[DataContract(Name="InstanceSize", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum InstanceSize {
		/// <summary>
		/// This matches RoleSize and the public VirtualMachineInstanceSize member for member, so
		/// numeric casts keep the size.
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
