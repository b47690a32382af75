namespace ELLEDEX.Monitor.CloudManagement.Azure.API
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using API.Proxy.VM;
    using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections;
    using ELLEDEX.Monitor.CloudManagement.Azure.Types;
    using HostedService = API.Proxy.VM.HostedService;

    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    internal class AzureServiceManagementClient : ClientBase<IAzureServiceManagement>, IAzureServiceManagement
    {
        /// <summary>
        /// Sends every call through the management service channel and turns any failure into an
        /// AzureCommunicationException.
        /// </summary>
        public AzureServiceManagementClient(Binding binding, EndpointAddress remoteAddress, X509Certificate2 clientCertificate)
            : base(binding, remoteAddress)
        {
            // The client certificate is attached only when credentials exist. Otherwise requests
            // go out without it.
            if (this.ClientCredentials != null)
            {
                this.ClientCredentials.ClientCertificate.Certificate = clientCertificate;
            }

            // Behaviours are added here, before the first use of Channel, because the channel
            // factory applies them when it opens. WebHttpBehavior sends the contract operations as
            // plain HTTP requests rather than SOAP messages.
            this.Endpoint.Behaviors.Add(new WebHttpBehavior());
            // Added after WebHttpBehavior, and both apply to every call made through this client.
            this.Endpoint.Behaviors.Add(new VersionHeaderBehavior());
        }

        /// <summary>
        /// Obtains a list of hosted services that are available from a subscription.
        /// </summary>
        /// <param name="subscriptionId">The cedentials subscription ID.</param>
        /// <returns>
        /// List of hosted services that are available from the subscription.
        /// </returns>
        public HostedServices ListHostedServices(string subscriptionId)
        {
            // Every exception is rethrown as AzureCommunicationException with the original as the
            // inner exception. This covers faults, timeouts and serialization errors. The message
            // is the operation name, a dash, then the original message, for example
            // "ListHostedServices - " followed by the timeout text. The calls below follow the
            // same pattern.
            try
            {
                return this.Channel.ListHostedServices(subscriptionId);
            }
            catch (Exception ex)
            {
                throw new AzureCommunicationException("ListHostedServices - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets system properties for the specified hosted service. These properties include the service name and
        /// service type; the name of the affinity group to which the service belongs, or its geographic region;
        /// and its status and the date it was created and last modified.
        /// </summary>
        /// <param name="subscriptionId">The cedentials subscription ID.</param>
        /// <param name="serviceName">The name of the hosted service.</param>
        /// <param name="embedDetail">
        /// Include or exclude all <see cref="Deployment" /> to <see cref="HostedService" />, true by default.
        /// </param>
        /// <returns>
        /// The properties of the hosted service.
        /// </returns>
        public HostedService GetHostedServiceProperties(string subscriptionId, string serviceName, bool embedDetail = true)
        {
            try
            {
                // When embedDetail is true, which is the default, the returned service includes
                // its deployments.
                return this.Channel.GetHostedServiceProperties(subscriptionId, serviceName, embedDetail);
            }
            catch (Exception ex)
            {
                throw new AzureCommunicationException("GetHostedServiceProperties - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets a <see cref="Deployment" /> associated with a hosted service.
        /// </summary>
        /// <param name="subscriptionId">The cedentials subscription ID.</param>
        /// <param name="serviceName">The name of the hosted service.</param>
        /// <param name="deploymentName">The name of the deployment.</param>
        public Deployment GetDeployment(string subscriptionId, string serviceName, string deploymentName)
        {
            try
            {
                return this.Channel.GetDeployment(subscriptionId, serviceName, deploymentName);
            }
            catch (Exception ex)
            {
                throw new AzureCommunicationException("GetDeployment - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets information about a virtual machine.
        /// </summary>
        /// <param name="subscriptionId">The cedentials subscription ID.</param>
        /// <param name="serviceName">The name of the hosted service.</param>
        /// <param name="deploymentName">The name of the deployment.</param>
        /// <param name="roleName">The name of the role being updated.</param>
        /// <returns>
        /// A virtual machine.
        /// </returns>
        public PersistentVMRole GetRole(string subscriptionId, string serviceName, string deploymentName, string roleName)
        {
            try
            {
                return this.Channel.GetRole(subscriptionId, serviceName, deploymentName, roleName);
            }
            catch (Exception ex)
            {
                throw new AzureCommunicationException("GetRole - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Shuts down a virtual machine.
        /// </summary>
        /// <param name="subscriptionId">The cedentials subscription ID.</param>
        /// <param name="serviceName">The name of the hosted service.</param>
        /// <param name="deploymentName">The name of the deployment.</param>
        /// <param name="roleName">The name of the role being updated.</param>
        /// <param name="operation">Contains the field OperationType that designates the role stopOperation.</param>
        public void ShutdownRole(string subscriptionId, string serviceName, string deploymentName, string roleName, ShutdownRoleOperation operation)
        {
            try
            {
                // The call returns nothing, so success is known only from the absence of an
                // exception.
                this.Channel.ShutdownRole(subscriptionId, serviceName, deploymentName, roleName, operation);
            }
            catch (Exception ex)
            {
                throw new AzureCommunicationException("ShutdownRole - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Starts a virtual machine.
        /// </summary>
        /// <param name="subscriptionId">The cedentials subscription ID.</param>
        /// <param name="serviceName">The name of the hosted service.</param>
        /// <param name="deploymentName">The name of the deployment.</param>
        /// <param name="roleName">The name of the role being updated.</param>
        /// <param name="operation">Contains the field OperationType that designates the role startOperation.</param>
        public void StartRole(string subscriptionId, string serviceName, string deploymentName, string roleName, StartRoleOperation operation)
        {
            try
            {
                // Like shutdown, success shows only as the absence of an exception.
                this.Channel.StartRole(subscriptionId, serviceName, deploymentName, roleName, operation);
            }
            catch (Exception ex)
            {
                throw new AzureCommunicationException("StartRole - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Restarts a virtual machine.
        /// </summary>
        /// <param name="subscriptionId">The cedentials subscription ID.</param>
        /// <param name="serviceName">The name of the hosted service.</param>
        /// <param name="deploymentName">The name of the deployment.</param>
        /// <param name="roleName">The name of the role being updated.</param>
        /// <param name="operation">
        /// Contains the field OperationType that designates the role restartOperation.
        /// </param>
        public void RestartRole(string subscriptionId, string serviceName, string deploymentName, string roleName, RestartRoleOperation operation)
        {
            try
            {
                this.Channel.RestartRole(subscriptionId, serviceName, deploymentName, roleName, new RestartRoleOperation());
            }
            catch (Exception ex)
            {
                throw new AzureCommunicationException("RestartRole - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Deletes a virtual machine.
        /// </summary>
        /// <param name="subscriptionId">The cedentials subscription ID.</param>
        /// <param name="serviceName">The name of the hosted service.</param>
        /// <param name="deploymentName">The name of the deployment.</param>
        /// <param name="roleName">The name of the role being deleted.</param>
        public void DeleteRole(string subscriptionId, string serviceName, string deploymentName, string roleName)
        {
            try
            {
                this.Channel.DeleteRole(subscriptionId, serviceName, deploymentName, roleName);
            }
            catch (Exception ex)
            {
                throw new AzureCommunicationException("DeleteRole - " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Gets information about a subscription. A subscriptionId is the basis for authentication
        /// of a Service Management request.
        /// </summary>
        /// <param name="subscriptionId">The cedentials subscription ID.</param>
        /// <returns>
        /// The Subscription.
        /// </returns>
        public Proxy.Subscription GetSubscriptionDetails(string subscriptionId)
        {
            try
            {
                return this.Channel.GetSubscriptionDetails(subscriptionId);
            }
            catch (Exception ex)
            {
                throw new AzureCommunicationException("GetSubscriptionDetails - " + ex.Message, ex);
            }
        }
    }
}
