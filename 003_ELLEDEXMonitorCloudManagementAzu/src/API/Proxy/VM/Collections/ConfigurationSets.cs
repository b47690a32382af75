/*
 * List of ConfigurationSet items serialized as a ConfigurationSets element; each item element is
 * named by ConfigurationSet's own contract.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    [CollectionDataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "ConfigurationSets")]
    internal class ConfigurationSets
        : List<ConfigurationSet>
    {
    }
}
