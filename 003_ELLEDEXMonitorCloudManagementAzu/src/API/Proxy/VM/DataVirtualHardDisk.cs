namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    using System.Runtime.Serialization;

    /// <summary>
    /// A data disk attached to a role. Property names differ from the wire names (Label is
    /// DiskLabel, Size is LogicalDiskSizeInGB), so only the DataMember names must match the
    /// service. Elements are read in Order, and an element that is absent or out of place keeps its
    /// default, so LogicalUnitNumber and Size then read 0. LogicalUnitNumber is documented as 0 to
    /// 15. Size is in GB and applies only when no VHD name is given.
    /// </summary>
    [DataContract(Name = "DataVirtualHardDisk", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class DataVirtualHardDisk
    {
        /// <summary>
        /// Gets or sets specifies the host caching options for the disk.
        /// </summary>
        /// <value>
        /// Specifies the host caching options for the disk.
        /// </value>
        [DataMember(Name = "HostCaching", Order = 0)]
        public DataVirtualHardDiskCacheType HostCaching { get; set; }

        /// <summary>
        /// Gets or sets the label or name of the volume of the physical disk. This is same as label field on Disk in GUI.
        /// </summary>
        /// <value>
        /// Specifies the label of the physical disk.
        /// </value>
        [DataMember(Name = "DiskLabel", Order = 1)]
        public string Label { get; set; }

        /// <summary>
        /// Gets or sets specifies the friendly name of the physical disk.
        /// </summary>
        /// <value>
        /// Specifies the friendly name of the physical disk.
        /// </value>
        [DataMember(Name = "DiskName", Order = 2)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets specifies the Logical Unit Number (LUN) for the disk. 
        /// The LUN specifies the slot in which the physical disk drive is located. 
        /// Acceptable values are 0 to 15.
        /// </summary>
        /// <value>
        /// Specifies the Logical Unit Number (LUN) for the disk.
        /// </value>
        [DataMember(Name = "Lun", Order = 3)]
        public int LogicalUnitNumber { get; set; }

        /// <summary>
        /// Gets or sets the size, in GB, of an empty disk to be attached to the role.
        /// This element is only used when the VHD name is not specified. 
        /// </summary>
        /// <value>
        /// Size, in GB, of an empty disk to be attached to the role.
        /// </value>
        [DataMember(Name = "LogicalDiskSizeInGB", Order = 4)]
        public int Size { get; set; }

        /// <summary>
        /// Gets or sets specifies the location of the blob in Windows Azure blob store where the media for the disk is located. 
        /// The blob location must belong to a storage account in the subscription specified by the 
        /// subscription-id value in the operation call. Example:
        /// http://example.blob.core.windows.net/disks/mydisk.vhd
        /// </summary>
        /// <value>
        /// Specifies the location of the disk in Windows Azure blob store.
        /// </value>
        [DataMember(Name = "MediaLink", Order = 5)]
        public string MediaLink { get; set; }
    }
}
