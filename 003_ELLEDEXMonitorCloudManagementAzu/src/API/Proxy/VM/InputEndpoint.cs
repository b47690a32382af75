using System;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM
{
    /// <summary>
    /// Proxy type for the XML; it shares its name with the public InputEndpoint type in the Types
    /// namespace, so references have to be qualified.
    /// </summary>
    [DataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "InputEndpoint")]
    internal class InputEndpoint
    {
        private Int32 localPort;
        private String name;
        private Int32 port;
        private String protocol;
        private String virtualIPAddress;

        /// <summary>
        /// The local port on the TCP stack at which the service endpoint is exposed.
        /// </summary>
        [DataMember(Order = 0, Name = "LocalPort")]
        public Int32 LocalPort
        {
            get { return localPort; }
            set { localPort = value; }
        }

        /// <summary>
        /// The name of the endpoint.
        /// </summary>
        [DataMember(Order = 1, Name = "Name")]
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// The port at which to expose the virtual IP address.
        /// </summary>
        [DataMember(Order = 2, Name = "Port")]
        public Int32 Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Protocol on which message is delivered. Possible values are TCP and UDP.
        /// </summary>
        [DataMember(Order = 3, Name = "Protocol")]
        public String Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }

        /// <summary>
        /// The virtual IP address to which the endpoint should be addressed.
        /// </summary>
        [DataMember(Order = 4, Name = "Vip")]
        public String VirtualIPAddress
        {
            get { return virtualIPAddress; }
            set { virtualIPAddress = value; }
        }
    }
}
