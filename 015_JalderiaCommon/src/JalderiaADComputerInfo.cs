/*
 * Serializable record of an Active Directory computer object: identity, names, description,
 * operating system, and ParentID holding its parent's Guid.
 */
using System;
using System.ComponentModel;

namespace Jalderia.Common
{
    // Structure that describes Computer in Active diretory 
    [Serializable]
    public struct JalderiaADComputerInfo
    {
        public Guid             ID;
        public String           Name;
        public String           DistinguishedName;
        public String           DisplayName;
        public String           Description;
        public String           OperatingSystem;
        public Guid             ParentID;
    }
}
