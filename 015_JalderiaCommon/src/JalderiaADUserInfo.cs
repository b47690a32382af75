/*
 * Serializable record of an Active Directory user, with the same identity fields as the computer
 * record plus email and name parts.
 */
using System;
using System.ComponentModel;

namespace Jalderia.Common
{
    // Structure that describes User in Active diretory 
    [Serializable]
    public struct JalderiaADUserInfo
    {
        public Guid             ID;
        public String           Name;
        public String           DistinguishedName;
        public String           DisplayName;
        public String           Description;

        public String           Email;
        public String           FirstName;
        public String           MiddleName;
        public String           LastName;

        /// <summary>
        /// The parent container's Guid, matching ParentID in the other Active Directory records.
        /// </summary>
        public Guid             ParentID;      
    }
}
