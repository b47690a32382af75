/*
 * Data-contract enum for a subscription's state; members serialize by name, so only Active and
 * Disabled can be read.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy {
	using System.Runtime.Serialization;

	/// <summary>
	/// Status of the subscription.
	/// </summary>
	[DataContract(Name="SubscriptionStatus", Namespace="http://schemas.microsoft.com/windowsazure")]
	internal enum SubscriptionStatus {
		[EnumMember]
		Active = 0,
		[EnumMember]
		Disabled = 1,
	}
}
