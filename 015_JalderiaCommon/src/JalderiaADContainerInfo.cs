/*
 * Serializable record of an Active Directory container that carries both an AdObjectClass value
 * and the schema class name as text.
 */
using System;
using System.ComponentModel;

namespace Jalderia.Common
{
    // Structure that describes Computer or User container in Active diretory
    [Serializable]
    public struct JalderiaADContainerInfo
    {
        public Guid             ID;
        public AdObjectClass    ObjectClass;
        public String           SchemaClassName;
        public String           Name;       
        public String           DistinguishedName;
        public String           DisplayName;
        public String           Description;
        /// <summary>
        /// The parent object's Guid, the same kind of link the computer and user records hold in
        /// ParentID.
        /// </summary>
        public Guid             ParentID;
        public bool             Empty;
    }
}
