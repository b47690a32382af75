/*
 * Role-instance state, deserialized by member name into RoleInstanceStatus.InstanceStatus.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// Gets the status of the role instance.
	/// </summary>
	[DataContract(Name="InstanceStatus", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum InstanceStatus {
		/// <summary>
		/// RoleStateUnknown is 0, so an unset field reads as unknown.
		/// </summary>
		[EnumMember]
		RoleStateUnknown = 0,
		[EnumMember]
		CreatingVM = 1,
		[EnumMember]
		StartingVM = 2,
		[EnumMember]
		CreatingRole = 3,
		[EnumMember]
		StartingRole = 4,
		[EnumMember]
		ReadyRole = 5,
		[EnumMember]
		BusyRole = 6,
		[EnumMember]
		StoppingRole = 7,
		[EnumMember]
		StoppingVM = 8,
		/// <summary>
		/// StoppedVM is 9 here but 10 in the public VirtualMachineInstanceStatus, which has
		/// DeletingVM before it, so converting between the two must go by name, not by cast.
		/// </summary>
		[EnumMember]
		StoppedVM = 9,
		[EnumMember]
		RestartingRole = 10,
		[EnumMember]
		CyclingRole = 11,
		[EnumMember]
		FailedStartingVM = 12,
		[EnumMember]
		UnresponsiveRole = 13,
		[EnumMember]
		Provisioning = 14,
	}
}
