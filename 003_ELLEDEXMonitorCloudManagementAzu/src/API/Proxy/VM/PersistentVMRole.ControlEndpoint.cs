namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents the settings of a role, including the list of configuration attributes.
	/// </summary>
	[DataContract(Name="PersistentVMRole", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal class PersistentVMRole : Role {
		/// <summary>
		/// Base Role members always serialize before these, whatever their Order numbers. Orders 10
		/// and 11 rank only within this class.
		/// </summary>
		private string roleType;
		private string controllEndPtProtocol;
		
		/// <summary>
		/// A string value that identifies the role as PersistentVMRole.
		/// </summary>
		[DataMember(Name="RoleType", Order=10)]
		public string RoleType
		{
			get { return this.roleType; }
			set { this.roleType = value; }
		}
		
		/// <summary>
		/// This element is optional, and when it is absent the value is null.
		/// </summary>
		[DataMember(Name="ControlEndpointProtocol", IsRequired=false, Order=11)]
		public string ControlEndPtProtocol {
			get { return controllEndPtProtocol; }
			set { controllEndPtProtocol = value; }
		}
	}
}
