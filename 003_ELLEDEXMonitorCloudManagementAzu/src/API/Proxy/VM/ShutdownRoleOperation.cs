/*
 * Request body that the client's ShutdownRole call passes on to the channel.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    using System.Runtime.Serialization;

    [DataContract(Name = "ShutdownRoleOperation", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class ShutdownRoleOperation
    {
        /// <summary>
        /// Preset to the type's own name, so a new instance can be sent without further setup.
        /// </summary>
        [DataMember(Name = "OperationType")]
        public string OperationType = "ShutdownRoleOperation";
    }
}
