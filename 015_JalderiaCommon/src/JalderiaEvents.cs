using System;

namespace Jalderia.Common
{
    /// <summary>
    /// Represents a set of information about JALDERIA computer
    /// </summary>
    [Serializable]
    public struct JalderiaEventComputerInfo : IFormattable
    {
        /// <summary>
        /// Id of the JALDERIA computer
        /// </summary>
        public Guid id;

        /// <summary>
        /// Network address
        /// </summary>
        public string address;

        /// <summary>
        /// The name of computer at the network
        /// </summary>
        public string machineName;

        /// <summary>
        /// Role of the computer in terms of JALDERIA
        /// </summary>
        public JalderiaComputerRole role;

        /// <summary>
        /// Current state of the computer in terms of JALDERIA
        /// </summary>
        public JalderiaComputerState state;

        /// <summary>
        /// Create instance from JalderiaComputerInfo struct
        /// </summary>
        /// <param name="computerInfo">JALDERIA computer info</param>
        public JalderiaEventComputerInfo( JalderiaComputerInfo computerInfo )
        {
            // Only identity, address, name, role and state are carried. They are assigned field by
            // field, so later changes to computerInfo's fields do not show here.
            this.id = computerInfo.id;
            this.address = computerInfo.address;
            this.machineName = computerInfo.machineName;
            this.role = computerInfo.role;
            this.state = computerInfo.state;
        }

        /// <summary>
        /// Converts the object to its string representation
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            string eventToStr = string.Empty;

            // Formats with the current culture. Null strings print as empty.
            eventToStr = String.Format( "id = {0}; address = {1}; machineName = {2}; role = {3}; state = {4}", id,
                address, machineName, role, state );

            return eventToStr;
        }

        /// <summary>
        /// Converts the object value to a string
        /// </summary>
        /// <param name="format">output format</param>
        /// <param name="formatProvider">format provider for the output format</param>
        /// <returns>a string representation of the object</returns>
        public string ToString( String format, IFormatProvider formatProvider )
        {
            // The format argument is not used. A null provider gives the same text as ToString().
            if ( formatProvider == null ) return this.ToString();
            
            string eventToStr = string.Empty;
            eventToStr = String.Format( formatProvider, "id = {0}; address = {1}; machineName = {2}; role = {3}; state = {4}", id, address,
                machineName, role, state );

            return eventToStr;
        }
    }

    /// <summary>
    /// Represents a set of information about a JALDERIA policy
    /// </summary>
    [Serializable]
    public struct JalderiaEventPolicyInfo : IFormattable
    {
        /// <summary>
        /// The unique id of the policy
        /// </summary>
        public Guid id;

        /// <summary>
        /// Policy name
        /// </summary>
        public string name;

        /// <summary>
        /// Policy type
        /// </summary>
        public JalderiaPolicyType type;

        /// <summary>
        /// Will indicate if the policy should apply changes or do not 
        /// </summary>
        public bool disable;
        
        /// <summary>
        /// Bit mask, which determines for which components the policy should work with.
        /// 0 - for all components
        /// </summary>
        public JalderiaComponentFlag componentMask;

        /// <summary>
        /// Create instance from JalderiaPolicyInfo struct
        /// </summary>
        /// <param name="policyInfo">JALDERIA policy info</param>
        public JalderiaEventPolicyInfo( JalderiaPolicyInfo policyInfo )
        {
            // The creation and modification times of JalderiaPolicyInfo are not carried into the event.
            this.id = policyInfo.id;
            this.name = policyInfo.name;
            this.type = policyInfo.type;
            this.disable = policyInfo.disable;
            this.componentMask = policyInfo.componentMask;
        }

        /// <summary>
        /// Converts the object to its string representation
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            string eventToStr = string.Empty;

            // componentMask prints through the enum's own ToString, not as a number.
            eventToStr = String.Format( "id = {0}; name = {1}; type = {2}; disable = {3}; componentMask = {4}", id,
                name, type, disable, componentMask );

            return eventToStr;
        }

        /// <summary>
        /// Converts the object value to a string
        /// </summary>
        /// <param name="format">output format</param>
        /// <param name="formatProvider">format provider for the output format</param>
        /// <returns>a string representation of the object</returns>
        public string ToString( String format, IFormatProvider formatProvider )
        {
            // The format argument is ignored. Without a provider the current culture is used
            // through ToString().
            if ( formatProvider == null ) return this.ToString();

            string eventToStr = string.Empty;

            eventToStr = String.Format( formatProvider, "id = {0}; name = {1}; type = {2}; disable = {3}; componentMask = {4}", id, name,
                type, disable, componentMask );

            return eventToStr;
        }
    }

    /// <summary>
    /// Represents a set of information about a JALDERIA rule
    /// </summary>
    [Serializable]
    public struct JalderiaEventPolicyRuleInfo : IFormattable
    {
        /// <summary>
        /// The unique id of the rule in the policy
        /// </summary>
        public Guid id;

        /// <summary>
        /// The rule name
        /// </summary>
        public string name;

        /// <summary>
        /// Type of the rule
        /// </summary>
        public JalderiaPolicyRuleType type;

        /// <summary>
        /// Applies if the rule is shared in the policy
        /// If rule is shared thish means that it is used for
        /// more than one policy
        /// </summary>
        public bool shared;
        
        /// <summary>
        /// Create instance from JalderiaPolicyRuleInfo struct
        /// </summary>
        /// <param name="ruleInfo">JALDERIA policy info</param>
        public JalderiaEventPolicyRuleInfo( JalderiaPolicyRuleInfo ruleInfo )
        {
            // Only id, name, type and the shared flag are carried into the event.
            this.id = ruleInfo.id;
            this.name = ruleInfo.name;
            this.type = ruleInfo.type;
            this.shared = ruleInfo.shared;
        }

        /// <summary>
        /// Converts the object to its string representation
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            string eventToStr = string.Empty;

            // Formats with the current culture. A null name prints as empty.
            eventToStr = String.Format( "id = {0}; name = {1}; type = {2}; shared = {3}", id, name,
                type, shared );

            return eventToStr;
        }

        /// <summary>
        /// Converts the object value to a string
        /// </summary>
        /// <param name="format">output format</param>
        /// <param name="formatProvider">format provider for the output format</param>
        /// <returns>a string representation of the object</returns>
        public string ToString( String format, IFormatProvider formatProvider )
        {
            // The format argument is ignored. A null provider falls back to ToString().
            if ( formatProvider == null ) return this.ToString();

            string eventToStr = string.Empty;

            eventToStr = String.Format( formatProvider, "id = {0}; name = {1}; type = {2}; shared = {3}", id,
                name, type, shared );

            return eventToStr;
        }
    }

    /// <summary>
    /// Represents a set of information about JALDERIA storage
    /// </summary>
    [Serializable]
    public struct JalderiaEventStorageInfo : IFormattable
    {
        /// <summary>
        /// Id of the storage
        /// </summary>
        public Guid id;

        /// <summary>
        /// Name of the storage
        /// </summary>
        public string name;

        /// <summary>
        /// Id of the computer, which the storage is located on
        /// </summary>
        public Guid computerId;

        /// <summary>
        /// Network address of the storage
        /// </summary>
        public string address;

        /// <summary>
        /// Type of storage resource,
        /// which indicates how data is represented by the storage
        /// </summary>
        public JalderiaStorageMediumType mediumType;

        /// <summary>
        /// Create instance from JalderiaStorageInfo struct
        /// </summary>
        /// <param name="storageInfo">JALDERIA storage info</param>
        public JalderiaEventStorageInfo( JalderiaStorageInfo storageInfo )
        {
            // Only identity, location and medium type are taken from storageInfo.
            this.id = storageInfo.id;
            this.name = storageInfo.name;
            this.computerId = storageInfo.computerId;
            this.address = storageInfo.address;
            this.mediumType = storageInfo.mediumType;
        }

        /// <summary>
        /// Converts the object to its string representation
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            string eventToStr = string.Empty;

            // Both ids print as Guids. Null name or address prints as empty.
            eventToStr = String.Format( "id = {0}; name = {1}; computerId = {2}; address = {3}; mediumType = {4}", id,
                name, computerId, address, mediumType );

            return eventToStr;
        }

        /// <summary>
        /// Converts the object value to a string
        /// </summary>
        /// <param name="format">output format</param>
        /// <param name="formatProvider">format provider for the output format</param>
        /// <returns>a string representation of the object</returns>
        public string ToString( String format, IFormatProvider formatProvider )
        {
            // The format argument is ignored. A null provider falls back to ToString().
            if ( formatProvider == null ) return this.ToString();

            string eventToStr = string.Empty;

            eventToStr = String.Format( formatProvider, "id = {0}; name = {1}; computerId = {2}; address = {3}; mediumType = {4}", id, name,
                computerId, address, mediumType );

            return eventToStr;
        }
    }

    /// <summary>
    /// Represents a set of information about a JALDERIA data stream
    /// </summary>
    [Serializable]
    public struct JalderiaEventDataStreamInfo : IFormattable
    {
        /// <summary>
        /// The data stream id
        /// </summary>
        public Guid id;

        /// <summary>
        /// The parent device id
        /// </summary>
        public Guid parentId;

        /// <summary>
        /// Item id, where the stream is taken from
        /// </summary>
        public Guid itemId;

        /// <summary>
        /// Stream name
        /// </summary>
        public string name;

        /// <summary>
        /// Type of the data, represented in the stream
        /// </summary>
        public JalderiaDataStreamType type;

        /// <summary>
        /// Indicates if the stream was completely transfered
        /// </summary>
        public bool completed;

        /// <summary>
        /// Create instance from JalderiaDataStreamInfo struct
        /// </summary>
        /// <param name="streamInfo">JALDERIA data stream info</param>
        public JalderiaEventDataStreamInfo( JalderiaDataStreamInfo streamInfo )
        {
            // All six fields here are assigned one by one from streamInfo.
            this.id = streamInfo.id;
            this.parentId = streamInfo.parentId;
            this.itemId = streamInfo.itemId;
            this.name = streamInfo.name;
            this.type = streamInfo.type;
            this.completed = streamInfo.completed;
        }

        /// <summary>
        /// Converts the object to its string representation
        /// </summary>
        /// <returns>A string representation of the object</returns>
        public override string ToString()
        {
            string eventToStr = string.Empty;

            // Unlike the other event infos, the pairs here have no spaces around "=". Anything
            // parsing both kinds of text must allow for this.
            eventToStr = String.Format( "id={0}; parentId={1}; itemId={2}; name={3}; type={4}; completed={5}", id,
                parentId, itemId, name, type, completed );

            return eventToStr;
        }

        /// <summary>
        /// Converts the object value to a string
        /// </summary>
        /// <param name="format">output format</param>
        /// <param name="formatProvider">format provider for the output format</param>
        /// <returns>a string representation of the object</returns>
        public string ToString( String format, IFormatProvider formatProvider )
        {
            // The format argument is ignored. A null provider falls back to ToString().
            if ( formatProvider == null ) return this.ToString();

            string eventToStr = string.Empty;

            eventToStr = String.Format( formatProvider, "id={0}; parentId={1}; itemId={2}; name={3}; type={4}; completed={5}", id, parentId, itemId,
                name, type, completed );

            return eventToStr;
        }
    }
}
