using System;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    /// <summary>
    /// Represents a role restart operation (Azure-specific type).
    /// </summary>
    [DataContract(Name = "RestartRoleOperation", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class RestartRoleOperation
    {

        /// <summary>
        /// Gets or sets a value specifying the restart operation.
        /// </summary>
        [DataMember(Name = "OperationType")]
        public String OperationType = "RestartRoleOperation";

    }

}
