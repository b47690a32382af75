/*
 * Maps the Deployments XML element in the windowsazure namespace onto a list of Deployment entries
 * for data-contract serialization.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [CollectionDataContract(Name = "Deployments", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class Deployments : List<Deployment>
    {
        public Deployments()
        {
        }
    }
}
