namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    using System.Runtime.Serialization;

    /// <summary>
    /// One endpoint of an instance as the service returns it. The Order values fix the element
    /// order the serializer reads, and out-of-order elements are skipped. Vip is present only when
    /// the instance is in a virtual network, so VirtualIPAddress may be null. Both ports read 0
    /// when their elements are missing. Renaming a property leaves the wire name unchanged;
    /// changing a DataMember name does not.
    /// </summary>
    [DataContract(Name = "InstanceEndpoint", Namespace = "http://schemas.microsoft.com/windowsazure")]
    internal class InstanceEndpoint
    {
        /// <summary>
        /// Gets or sets contains the public endpoint for the specified instance.
        /// If the communication protocol is TCP or UDP, this is an Internet (IP) address of
        /// the form ip-address:port, for example 203.0.113.177:80.
        /// If the communication protocol is HTTP (HTTP over SSL or HTTPS), this is the URI, 
        /// for example https://vm1.cloudapp.net/service1.
        /// </summary>
        /// <value>
        /// Contains the public endpoint for the specified instance.
        /// </value>
        [DataMember(Name = "Name", Order = 0)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets specifies the virtual IP address associated with the instance. 
        /// This element is not created if the instance is not attached to a virtual network.
        /// </summary>
        /// <value>
        /// Specifies the virtual IP address associated with the instance.
        /// </value>
        [DataMember(Name = "Vip", Order = 1)]
        public string VirtualIPAddress { get; set; }

        /// <summary>
        /// Gets or sets contains the public port at which the endpoint is exposed.
        /// </summary>
        /// <value>
        /// Contains the public port at which the endpoint is exposed.
        /// </value>
        [DataMember(Name = "PublicPort", Order = 2)]
        public int PublicPort { get; set; }

        /// <summary>
        /// Gets or sets contains the local port to which a request to an endpoint is redirected.
        /// </summary>
        /// <value>
        /// Contains the local port to which a request to an endpoint is redirected.
        /// </value>
        [DataMember(Name = "LocalPort", Order = 3)]
        public int LocalPort { get; set; }

        /// <summary>
        /// Gets or sets specifies the protocol over which the communication is sent.
        /// Examples include HTTP, HTTPS, TCP, and UDP.
        /// </summary>
        /// <value>
        /// Specifies the protocol over which the communication is sent.
        /// </value>
        [DataMember(Name = "Protocol", Order = 4)]
        public string Protocol { get; set; }
    }
}
