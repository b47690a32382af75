/*
 * Public read-only view of an instance endpoint's name, virtual IP, public and local ports and
 * protocol, filled by AzureConnection from the service's instance data.
 */
namespace ELLEDEX.Monitor.CloudManagement.Azure.Types
{
    public class InstanceEndpoint
    {
        private string name;

        private string virtualIPAddress;

        private int publicPort;

        private int localPort;

        private string protocol;

        /// <summary>
        /// Setters and constructors are internal, so only this assembly can create or change
        /// endpoints; outside callers just read them.
        /// </summary>
        internal InstanceEndpoint() { }

        /// <summary>
        /// Argument order is name, virtual IP, public port, local port, protocol; the two int ports
        /// are easy to swap by mistake.
        /// </summary>
        internal InstanceEndpoint(string name, string virtualIPAddress, int publicPort, int localPort, string protocol)
        {
            this.Name = name;
            this.VirtualIPAddress = virtualIPAddress;
            this.PublicPort = publicPort;
            this.LocalPort = localPort;
            this.Protocol = protocol;
        }

        public string Name
        {
            get { return name; }
            internal set { name = value; }
        }

        public string VirtualIPAddress
        {
            get { return virtualIPAddress; }
            internal set { virtualIPAddress = value; }
        }

        public int PublicPort
        {
            get { return publicPort; }
            internal set { publicPort = value; }
        }

        public int LocalPort
        {
            get { return localPort; }
            internal set { localPort = value; }
        }

        public string Protocol
        {
            get { return protocol; }
            internal set { protocol = value; }
        }

        /// <summary>
        /// Formats all five values on one line, with ports as plain integers.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[InstanceEndpoint]: Name={0}, VirtualIPAddress={1}, PublicPort={2}, LocalPort={3}, Protocol={4}", this.Name, this.VirtualIPAddress, this.PublicPort, this.LocalPort, this.Protocol);
        }
    }
}
