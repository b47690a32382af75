/*
 * Maps the DataVirtualHardDisks XML element in the windowsazure namespace onto a plain list of
 * DataVirtualHardDisk entries for data-contract serialization.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [CollectionDataContract(Name = "DataVirtualHardDisks", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class DataVirtualHardDisks : List<DataVirtualHardDisk>
    {
        public DataVirtualHardDisks()
        {
        }
    }
}
