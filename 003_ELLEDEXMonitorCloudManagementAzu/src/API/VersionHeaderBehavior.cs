using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;


namespace ELLEDEX.Monitor.CloudManagement.Azure.API
{
    /// <summary>
    /// The version header behavior helper class.
    /// </summary>
    /// <remarks>
    /// We need this class in order to specify a custom header to a web request sent through WCF.
    /// </remarks>
    internal class VersionHeaderBehavior : IEndpointBehavior
    {

        /// <summary>
        /// Validate the WCF endpoint.
        /// </summary>
        public void Validate(ServiceEndpoint endpoint)
        {
        }

        /// <summary>
        /// Adds binding WCF parameters to the endpoint behavior.
        /// </summary>
        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        /// <summary>
        /// Adds dispatch WCF behavior to the endpoint behavior.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        /// <summary>
        /// Adds client WCF behavior to the endpoint behavior.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // Only the client side gets the inspector. The other interface methods stay empty
            // because this behavior changes outgoing requests only. Each endpoint using the
            // behavior gets its own inspector instance.
            var inspector = new VersionHeaderMessageInspector();
            clientRuntime.MessageInspectors.Add(inspector);
        }

    }

}
