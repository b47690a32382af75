/*
 * List of InputEndpoint proxy items serialized as an InputEndpoints element, each item named by
 * InputEndpoint's contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    [CollectionDataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "InputEndpoints")]
    internal class InputEndpoints
        : List<InputEndpoint>
    {    
    }
}
