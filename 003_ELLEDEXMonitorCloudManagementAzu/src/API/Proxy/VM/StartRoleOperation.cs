/*
 * Request body whose single OperationType element carries the text StartRoleOperation when a newly
 * constructed instance is serialized.
 */
using System;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    [DataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "StartRoleOperation")]
    internal class StartRoleOperation
    {
        [DataMember(Name = "OperationType")]
        public String OperationType = "StartRoleOperation";
    }
}
