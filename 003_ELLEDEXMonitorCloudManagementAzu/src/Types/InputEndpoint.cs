using System;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Types
{
    /// <summary>
    /// Represents connection information for a virtual machine.
    /// </summary>
    public class InputEndpoint 
    {
        /// <summary>
        /// The local port on the TCP stack at which the service endpoint is exposed.
        /// </summary>
        public Int32 LocalPort { get; internal set; }

        /// <summary>
        /// The name of the endpoint.
        /// </summary>
        public String Name { get; internal set; }

        /// <summary>
        /// The port at which to expose the virtual IP address.
        /// </summary>
        public Int32 Port { get; internal set; }

        /// <summary>
        /// Protocol on which message is delivered. Possible values are TCP and UDP.
        /// </summary>
        public String Protocol { get; internal set; }

        /// <summary>
        /// The virtual IP address to which the endpoint should be addressed.
        /// </summary>
        public String VirtualIPAddress { get; internal set; }

        /// <summary>
        /// The public parameterless constructor allows creation outside the assembly; the
        /// properties can still only be set internally.
        /// </summary>
        public InputEndpoint() : base() { }

        /// <summary>
        /// Copies the values of one endpoint field by field; no range or null checks are applied.
        /// </summary>
        internal InputEndpoint(Int32 localPort, String name, Int32 port, String protocol, String virtualIPAddress) : this()
        {
            LocalPort = localPort;
            Name = name;
            Port = port;
            Protocol = protocol;
            VirtualIPAddress = virtualIPAddress;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            // Null strings format as empty text, so a missing Protocol or VirtualIPAddress leaves
            // an empty value in the output.
            return String.Format("[InputEndpoint]: LocalPort={0}, Name={1}, Port={2}, Protocol={3}, VirtualIPAddress={4};",
                LocalPort, Name, Port, Protocol, VirtualIPAddress);
        }
    }
}
