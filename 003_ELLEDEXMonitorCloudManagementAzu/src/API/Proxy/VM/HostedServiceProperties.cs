/*
 * Holds the properties of a hosted service, mapped to and from XML in the windowsazure namespace
 * by DataContractSerializer. The Order values fix the element sequence: the serializer writes
 * elements in that order, and when reading it treats an element found out of sequence as absent.
 * No member is marked required, so a missing element leaves its field at the default.
 */
using System;
using System.Runtime.Serialization;
using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    [DataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "HostedServiceProperties")]
    internal class HostedServiceProperties
    {
        private String description;
        private String affinityGroup;
        private String location;
        private String label;
        private HostedServiceStatus status;
        /// <summary>
        /// Stays DateTime.MinValue when the DateCreated element is missing from the XML.
        /// </summary>
        private DateTime dateCreated;
        private DateTime dateLastModified;
        /// <summary>
        /// Null when the ExtendedProperties element is absent; otherwise each child
        /// ExtendedProperty element becomes one list item.
        /// </summary>
        private ExtendedProperties extendedProperties;

        [DataMember(Order = 0, Name = "Description")]
        public String Description
        {
            get { return description; }
            set { description = value; }
        }

        /// <summary>
        /// The Name given on DataMember, not the property name, binds to the XML, so renaming a
        /// property is harmless but changing Name or Order alters the mapping.
        /// </summary>
        [DataMember(Order = 1, Name = "AffinityGroup")]
        public String AffinityGroup
        {
            get { return affinityGroup; }
            set { affinityGroup = value; }
        }

        [DataMember(Order = 2, Name = "Location")]
        public String Location
        {
            get { return location; }
            set { location = value; }
        }

        [DataMember(Order = 3, Name = "Label")]
        public String Label
        {
            get { return label; }
            set { label = value; }
        }

        [DataMember(Order = 4, Name = "Status")]
        public HostedServiceStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        [DataMember(Order = 5, Name = "DateCreated")]
        public DateTime DateCreated
        {
            get { return dateCreated; }
            set { dateCreated = value; }
        }

        [DataMember(Order = 6, Name = "DateLastModified")]
        public DateTime DateLastModified
        {
            get { return dateLastModified; }
            set { dateLastModified = value; }
        }

        [DataMember(Order = 7, Name = "ExtendedProperties")]
        public ExtendedProperties ExtendedProperties
        {
            get { return extendedProperties; }
            set { extendedProperties = value; }
        }
    }
}
