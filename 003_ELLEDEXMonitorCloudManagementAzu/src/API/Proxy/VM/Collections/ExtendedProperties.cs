/*
 * List of ExtendedProperty items serialized as an ExtendedProperties element that wraps one
 * ExtendedProperty element per item, in list order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    [CollectionDataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "ExtendedProperties", ItemName = "ExtendedProperty")]
    internal class ExtendedProperties
        : List<ExtendedProperty>
    {
    }
}
