using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    /// <summary>
    /// Represents a collection of instance endpoints (Azure-specific type).
    /// </summary>
    [CollectionDataContract(Name = "InstanceEndpoints", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class InstanceEndpoints
        : List<InstanceEndpoint>
    {
    }

}
