/*
 * Maps the OS disk description of a virtual machine to and from XML in the windowsazure namespace,
 * with elements in the listed Order.
 */
using System;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    [DataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "OSVirtualHardDisk")]
    internal class OSVirtualHardDisk
    {
        private OSVirtualHardDiskCacheType hostCaching;
        private String label;
        private String name;
        private String mediaLink;
        private String sourceImage;

        [DataMember(Order = 0, Name = "HostCaching")]
        public OSVirtualHardDiskCacheType HostCaching
        {
            get { return hostCaching; }
            set { hostCaching = value; }
        }

        /// <summary>
        /// Bound to the DiskLabel element; the property name differs from the XML name, so XML
        /// lookups must use DiskLabel.
        /// </summary>
        [DataMember(Order = 1, Name = "DiskLabel")]
        public String Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// Bound to the DiskName element, not to Name.
        /// </summary>
        [DataMember(Order = 2, Name = "DiskName")]
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        [DataMember(Order = 3, Name = "MediaLink")]
        public String MediaLink
        {
            get { return mediaLink; }
            set { mediaLink = value; }
        }

        /// <summary>
        /// Read from the SourceImageName element; stays null when that element is missing.
        /// </summary>
        [DataMember(Order = 4, Name = "SourceImageName")]
        public String SourceImage
        {
            get { return sourceImage; }
            set { sourceImage = value; }
        }
    }
}
