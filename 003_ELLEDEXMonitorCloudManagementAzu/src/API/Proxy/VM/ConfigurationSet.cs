using System;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    /// <summary>
    /// Represents a role configuration set (Azure-specific type).
    /// </summary>
    [DataContract(Name = "ConfigurationSet", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class ConfigurationSet
    {

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        [DataMember(Name = "ConfigurationSetType", Order = 0)]
        public string Type { get; set; }

    }

}
