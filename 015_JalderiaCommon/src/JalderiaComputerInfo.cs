using System;
using System.Collections;

namespace Jalderia.Common
{
    // Structure contains properties of computer.
    [Serializable]
    public enum JalderiaComputerProperty
    {
        // Undefined property.        
        Unknown,

        // Hardware info property.        
        Hardware,

        // Software info property.        
        Software,

        // Jalderia version info property.        
        JalderiaVersion,

        // Properties of installed Jalderia Components.        
        Components,

        // Properties of partition align info.        
        PartitionAlignment,

        // Custom properties.        
        CustomValues,

        // Requires partition allignment ( if true ).
        RequireAlignment,

        // Distinguished name
        DistinguishedName
    };
    
    // Contains computer info.
    [Serializable]
    public struct JalderiaComputerInfo
    {
        // ID of computer record.
        public Guid id;

        // Computer address.
        public string address;

        // Computer machine name.
        public string machineName;

        // Hardware serial number.
        public string mbsn;

        // Generic communications port number.
        public int port;

        // Generic communications port number for inter-computer communications.
        public int portIc;

        // Network transfer port number for inter-computer communications.
        public int portTr;

        // Computer role.
        public JalderiaComputerRole role;

        // Computer state bit mask.
        public JalderiaComputerState state;

        // Creation time.
        public DateTime creationTime;

        // Modification time
        public DateTime modificationTime;

        // Computer properties repository.
        public Hashtable properties;
    };
}
