using System;
namespace ELLEDEX.Monitor.CloudManagement.Azure.Types
{
    using System.Linq;

    /// <summary>
    /// Detailed view of one instance. It adds size, addresses, disks and endpoints to the base
    /// instance. All setters are internal, so only this library fills the object in.
    /// </summary>
    public class VirtualMachineInstanceDetails : VirtualMachineInstance
    {
        /// <summary>
        /// Internal, so callers outside the library only receive these objects and never build
        /// them.
        /// </summary>
        internal VirtualMachineInstanceDetails()
        {
        }

        /// <summary>
        /// Gets or sets size of the instance.
        /// </summary>
        /// <value>
        /// Size of the instance.
        /// </value>
        public VirtualMachineInstanceSize Size { get; internal set; }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>
        /// The IP address.
        /// </value>
        public string IPAddress { get; internal set; }
        
        /// <summary>
        /// Gets or sets the state of the power.
        /// </summary>
        /// <value>
        /// The state of the power.
        /// </value>
        public string PowerState { get; internal set; }

        /// <summary>
        /// Gets or sets the hostname.
        /// </summary>
        /// <value>
        /// The hostname.
        /// </value>
        public string Hostname { get;  internal set; }

        /// <summary>
        /// Gets or sets the availability set.
        /// </summary>
        /// <value>
        /// The availability set.
        /// </value>
        public string AvailabilitySet { get;  internal set; }

        /// <summary>
        /// Gets or sets the deployment slot.
        /// </summary>
        /// <value>
        /// The deployment slot.
        /// </value>
        public DeploymentSlot DeploymentSlot { get; internal set; }

        /// <summary>
        /// Gets or sets the data disks.
        /// </summary>
        /// <value>
        /// The data disks.
        /// </value>
        public System.Collections.Generic.List<VirtualMachineDisk> DataDisks { get; internal set; }

        /// <summary>
        /// Gets or sets the operating system disk.
        /// </summary>
        /// <value>
        /// The operating system disk.
        /// </value>
        public VirtualMachineDisk OperatingSystemDisk { get; internal set; }

        /// <summary>
        /// Gets or sets the input endpoints.
        /// </summary>
        /// <value>
        /// The input endpoints.
        /// </value>
        public System.Collections.Generic.List<InputEndpoint> InputEndpoints { get; internal set; }

        /// <summary>
        /// Gets or sets the instance endpoints.
        /// </summary>
        /// <value>
        /// The instance endpoints.
        /// </value>
        public System.Collections.Generic.List<InstanceEndpoint> InstanceEndpoints { get;  internal set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // DataDisks, InputEndpoints and InstanceEndpoints must not be null here, because
            // Aggregate throws on a null source. Only OperatingSystemDisk is checked, and it
            // prints "-empty-" when null. Each list item is followed by a semicolon, so disks "d1"
            // and "d2" give "d1;d2;", and an empty list gives an empty string.
            return string.Format("[VirtualMachineInstanceDetails]: Name={0}, Status={1}, Size={2}, IPAddress={3}, PowerState={4}, Hostname={5}, AvailabilitySet={6}, DeploymentSlot={7}, DataDisks={8}, OperatingSystemDisk={9}, InputEndpoints={10}, InstanceEndpoint={11};", this.Name, this.Status, this.Size, this.IPAddress, this.PowerState, this.Hostname, this.AvailabilitySet, this.DeploymentSlot, this.DataDisks.Aggregate("", (current, item) => current + (item + ";")), this.OperatingSystemDisk == null ? "-empty-" : (object)this.OperatingSystemDisk, this.InputEndpoints.Aggregate("", (current, item) => current + (item + ";")), this.InstanceEndpoints.Aggregate("", (current, item) => current + (item + ";")));
        }
    }
}
