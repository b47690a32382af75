/*
 * VM update states, serialized by member name under the contract name Status.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// Gets the status of VM update.
	/// </summary>
	[DataContract(Name="Status", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum VMUpdateStatus {
		/// <summary>
		/// Scheduled is 0, so a default value reads as scheduled rather than absent.
		/// </summary>
		[EnumMember]
		PersistentVMUpdateScheduled = 0,
		[EnumMember]
		PersistentVMUpdateRunning = 1,
		[EnumMember]
		PersistentVMUpdateCancelled = 2,
		[EnumMember]
		PersistentVMUpdateStopped = 3,
		[EnumMember]
		PersistentVMUpdateCompleted = 4,
	}
}
