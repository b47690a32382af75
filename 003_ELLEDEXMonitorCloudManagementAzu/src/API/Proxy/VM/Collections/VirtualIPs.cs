/*
 * Maps the VirtualIPs XML element in the windowsazure namespace onto a list of VirtualIP entries
 * for data-contract serialization.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [CollectionDataContract(Name = "VirtualIPs", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class VirtualIPs : List<VirtualIP>
    {
        public VirtualIPs()
        {
        }
    }
}
