using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    /// <summary>
    /// Represents a collection of role instances (Azure-specific type).
    /// </summary>
    [CollectionDataContract(Name = "RoleInstanceList", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class RoleInstanceList
        : List<RoleInstance>
    {
    }

}
