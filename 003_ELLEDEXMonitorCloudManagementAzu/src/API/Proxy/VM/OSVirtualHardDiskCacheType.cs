namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// The cache type. The value is either "ReadOnly" or "ReadWrite".
	/// </summary>
	[DataContract(Name="HostCaching", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum OSVirtualHardDiskCacheType {
		/// <summary>
		/// Unlike the data-disk enum, this one has no None member, and ReadOnly is 0.
		/// </summary>
		[EnumMember]
		ReadOnly = 0,
		[EnumMember]
		ReadWrite = 1,
	}
}
