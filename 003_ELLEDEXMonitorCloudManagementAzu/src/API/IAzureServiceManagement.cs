/*
 * WCF web-HTTP contract in which each method maps to a relative URI template filled from its
 * string arguments, with the subscription ID always the first path segment. Results and request
 * bodies are data-contract types from the Proxy namespaces. The read operations fetch hosted
 * services, a deployment, a role and subscription details, and the write operations start, shut
 * down, restart or delete one role.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API {
	using System.CodeDom.Compiler;
	using System.Reflection;
	using System.ServiceModel;
	using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy;
	using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM;
	using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections;

	[Obfuscation(ApplyToMembers=true, Exclude=true)]
	[ServiceContract]
	internal interface IAzureServiceManagement {
		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method="GET", UriTemplate="/{subscriptionId}/services/hostedservices")]
		HostedServices ListHostedServices(string subscriptionId);

		/// <summary>
		/// embedDetail is bound into the query string, so every call sends embed-detail=true or
		/// false. The default of true applies only when a C# caller leaves the argument out.
		/// </summary>
		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method="GET", UriTemplate="/{subscriptionId}/services/hostedservices/{serviceName}?embed-detail={embedDetail}")]
		HostedService GetHostedServiceProperties(string subscriptionId, string serviceName, bool embedDetail = true);

		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method = "GET", UriTemplate = "/{subscriptionId}/services/hostedservices/{serviceName}/deployments/{deploymentName}")]
		Deployment GetDeployment(string subscriptionId, string serviceName, string deploymentName);

		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method = "GET", UriTemplate = "/{subscriptionId}/services/hostedservices/{serviceName}/deployments/{deploymentName}/roles/{roleName}")]
		PersistentVMRole GetRole(string subscriptionId, string serviceName, string deploymentName, string roleName);

		/// <summary>
		/// ShutdownRole, StartRole and RestartRole share this exact POST template, so the request
		/// body's serialized type is the only thing that tells them apart. The roleName argument
		/// fills the roleinstances segment.
		/// </summary>
		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method = "POST", UriTemplate = "/{subscriptionId}/services/hostedservices/{serviceName}/deployments/{deploymentName}/roleinstances/{roleName}/Operations")]
		void ShutdownRole(string subscriptionId, string serviceName, string deploymentName, string roleName, ShutdownRoleOperation operation);

		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method = "POST", UriTemplate = "/{subscriptionId}/services/hostedservices/{serviceName}/deployments/{deploymentName}/roleinstances/{roleName}/Operations")]
		void StartRole(string subscriptionId, string serviceName, string deploymentName, string roleName, StartRoleOperation operation);

		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method = "POST", UriTemplate = "/{subscriptionId}/services/hostedservices/{serviceName}/deployments/{deploymentName}/roleinstances/{roleName}/Operations")]
		void RestartRole(string subscriptionId, string serviceName, string deploymentName, string roleName, RestartRoleOperation operation);

		/// <summary>
		/// Unlike the three POST operations, this targets roles/{roleName} rather than
		/// roleinstances and sends no body.
		/// </summary>
		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method = "DELETE", UriTemplate = "/{subscriptionId}/services/hostedservices/{serviceName}/deployments/{deploymentName}/roles/{roleName}")]
		void DeleteRole(string subscriptionId, string serviceName, string deploymentName, string roleName);

		/// <summary>
		/// The path holds only the subscription ID, relative to the endpoint's base address.
		/// </summary>
		[OperationContract]
		[System.ServiceModel.Web.WebInvoke(Method = "GET", UriTemplate = "/{subscriptionId}")]
		Subscription GetSubscriptionDetails(string subscriptionId);

	}
}
