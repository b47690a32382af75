/*
 * Maps the HostedServices XML element onto a list of HostedService entries; it is the result type
 * of the client's ListHostedServices call.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [CollectionDataContract(Name = "HostedServices", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class HostedServices : List<HostedService>
    {
        public HostedServices()
        {
        }
    }
}
