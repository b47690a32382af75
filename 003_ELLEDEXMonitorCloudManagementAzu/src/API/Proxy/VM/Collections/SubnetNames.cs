/*
 * List of subnet name strings, serialized as the SubnetNames collection in the Azure management
 * XML namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    [CollectionDataContract(Name = "SubnetNames", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class SubnetNames : List<string>
    {
    }
}
