using System.Runtime.Serialization;
using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    /// <summary>
    /// Represents a role configuration network set (Azure-specific type).
    /// </summary>
    [DataContract(Name = "NetworkConfigurationSet", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class NetworkConfigurationSet
        : ConfigurationSet
    {

        /// <summary>
        /// Gets or sets the input endpoints.
        /// </summary>
        [DataMember(Name = "InputEndpoints", Order = 0)]
        public InputEndpoints InputEndpoints { get; set; }

        /// <summary>
        /// Gets or sets the subnet names.
        /// </summary>
        [DataMember(Name = "SubnetNames", Order = 1)]
        public SubnetNames SubnetNames { get; set; }

    }

}
