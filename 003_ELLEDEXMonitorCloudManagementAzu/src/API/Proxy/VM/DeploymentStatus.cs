/*
 * Deployment state read under the contract name Status. Members serialize by name, so their
 * numbers matter only inside the process.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM {
	using System.Runtime.Serialization;

	/// <summary>
	/// The deployment's status.
	/// </summary>
	[DataContract(Name="Status", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum DeploymentStatus {
		/// <summary>
		/// Running is 0, so a field that was never deserialized reads as Running.
		/// </summary>
		[EnumMember]
		Running = 0,
		[EnumMember]
		Suspended = 1,
		[EnumMember]
		RunningTransitioning = 2,
		[EnumMember]
		SuspendedTransitioning = 3,
		[EnumMember]
		Starting = 4,
		[EnumMember]
		Suspending = 5,
		[EnumMember]
		Deploying = 6,
		[EnumMember]
		Deleting = 7,
	}
}
