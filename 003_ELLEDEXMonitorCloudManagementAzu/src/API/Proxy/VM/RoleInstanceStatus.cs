namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Xml.Serialization;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents the status of the role instance.
	/// </summary>
	[DataContract(Name="InstanceStatus", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal class RoleInstanceStatus {
		
		/// <summary>
		/// The element order is Name then InstanceStatus. If the status element is missing or out
		/// of sequence, the value stays RoleStateUnknown (0).
		/// </summary>
		private string instanceName;
		
		// status represents if the role is in started stopped state or not.
		private InstanceStatus instanceStatus;
		
		/// <summary>
		/// Returns or sets the name of the instance.
		/// </summary>
		[DataMember(Name="Name", Order=0)]
		public string InstanceName
		{
			get { return this.instanceName; }
			set { this.instanceName = value; }
		}
		
		/// <summary>
		/// Returns or sets the instance status, if it is started or stopped.
		/// </summary>
		[DataMember(Name="InstanceStatus", Order=1)]
		public InstanceStatus InstanceStatus
		{
			get { return this.instanceStatus; }
			set { this.instanceStatus = value; }
		}
	}
}
