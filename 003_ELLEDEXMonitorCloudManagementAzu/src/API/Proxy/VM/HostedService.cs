using System.Runtime.Serialization;
using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    /// <summary>
    /// Represents a hosted service (Azure-specific type).
    /// </summary>
    [DataContract(Name = "HostedService", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class HostedService
    {

        /// <summary>
        /// Gets or sets the url.
        /// </summary>
        [DataMember(Name = "Url", Order = 0)]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember(Name = "ServiceName", Order = 1)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        [DataMember(Name = "HostedServiceProperties", Order = 2)]
        public HostedServiceProperties Properties { get; set; }

        /// <summary>
        /// Gets or sets the deployments.
        /// </summary>
        [DataMember(Name = "Deployments", Order = 3)]
        public Deployments Deployments { get; set; }

    }

}
