using System.Runtime.Serialization;
using ELLEDEX.Monitor.CloudManagement.Azure.Utils;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    /// <summary>
    /// Represents a cloud service role name and properties (Azure-specific type).
    /// </summary>
    [DataContract(Name = "Role", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class Role
    {

        /// <summary>
        /// Gets or sets the role's name.
        /// </summary>
        [DataMember(Name = "RoleName", Order = 0)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the operating system version.
        /// </summary>
        [DataMember(Name = "OperatingSystemVersion", Order = 1)]
        public string OperatingSystemVersion { get; set; }

    }

}
