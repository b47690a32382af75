/*
 * List of Role items serialized as a RoleList element; item element names come from Role's own
 * contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    [CollectionDataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "RoleList")]
    internal class RoleList
        : List<Role>
    {
    }
}
