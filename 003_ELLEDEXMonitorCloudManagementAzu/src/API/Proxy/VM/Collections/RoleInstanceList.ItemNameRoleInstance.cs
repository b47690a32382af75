namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections {
	using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM;
	using System.Collections.Generic;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents a list of role instances.
	/// </summary>
	[CollectionDataContract(Name="RoleInstanceList", Namespace="http://schemas.microsoft.com/windowsazure", ItemName="RoleInstance")]
	internal class RoleInstanceList : List<RoleInstance> {
	}
}
