namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// The cache type. The value is "None" for Standard storage. The value is either "None" or "ReadOnly" for Premium storage.
	/// </summary>
	[DataContract(Name="HostCaching", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum DataVirtualHardDiskCacheType {
		/// <summary>
		/// The XML text must equal a member name exactly. Any other value fails deserialization of
		/// the enclosing object.
		/// </summary>
		[EnumMember]
		None = 0,
		[EnumMember]
		ReadOnly = 1,
		[EnumMember]
		ReadWrite = 2,
	}
}
