/*
 * Data contract for a persistent virtual machine role as it appears in Azure management XML,
 * adding role type, configuration sets, availability set, disks and size to the base Role.
 * AzureConnection reads deserialized instances of it to list virtual machines and to build their
 * details, taking the disks, the availability set and the first NetworkConfigurationSet from its
 * members.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    using System;
    using System.Runtime.Serialization;
    using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections;
    
    
    /// <summary>
    /// KnownType lets the serializer materialize NetworkConfigurationSet entries inside
    /// ConfigurationSets; without it that derived type could not be deserialized there.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="PersistentVMRole", Namespace="http://schemas.microsoft.com/windowsazure")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.NetworkConfigurationSet))]
    internal class PersistentVMRole : Role
    {
        private string _type;
        
        private ConfigurationSets _configurationSets;
        
        private string _availabilitySet;

        private DataVirtualHardDisks _dataDisks;

        private OSVirtualHardDisk _oSVirtualHardDisk;

        private RoleSize _size;

        /// <summary>
        /// Orders 0 to 5 fix the XML element sequence after the base Role members; the data
        /// contract serializer reads members in this order, so reordering or renumbering changes
        /// which elements it picks up.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="RoleType", Order=0)]
        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="ConfigurationSets", Order=1)]
        public ConfigurationSets ConfigurationSets
        {
            get
            {
                return this._configurationSets;
            }
            set
            {
                this._configurationSets = value;
            }
        }
        
        /// <summary>
        /// The element name is AvailabilitySetName, not the property name; the same holds for
        /// RoleType and RoleSize.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(Name="AvailabilitySetName", Order=2)]
        public string AvailabilitySet
        {
            get
            {
                return this._availabilitySet;
            }
            set
            {
                this._availabilitySet = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "DataVirtualHardDisks", Order = 3)]
        public DataVirtualHardDisks DataVirtualHardDisks
        {
            get
            {
                return this._dataDisks;
            }
            set
            {
                this._dataDisks = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "OSVirtualHardDisk", Order = 4)]
        public OSVirtualHardDisk OSVirtualHardDisk
        {
            get
            {
                return this._oSVirtualHardDisk;
            }
            set
            {
                this._oSVirtualHardDisk = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name = "RoleSize", Order = 5)]
        public RoleSize Size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
            }
        }
    }
}
