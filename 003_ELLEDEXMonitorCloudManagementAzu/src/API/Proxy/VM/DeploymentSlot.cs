namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// The deployment slot, either production or staging.
	/// </summary>
	[DataContract(Name="DeploymentSlot", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum DeploymentSlot {
		/// <summary>
		/// Staging is 0, so a missing slot reads as Staging. The public DeploymentSlot shares these
		/// names and values.
		/// </summary>
		[EnumMember]
		Staging = 0,
		[EnumMember]
		Production = 1,
	}
}
