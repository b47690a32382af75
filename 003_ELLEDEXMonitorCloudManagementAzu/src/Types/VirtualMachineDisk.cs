using System;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Types
{
    /// <summary>
    /// Represents a virtual disk that can be attached to a server.
    /// </summary>
    public class VirtualMachineDisk
    {
        /// <summary>
        /// The name of the disk connected to the server.
        /// <para>This value is then used to determine which datadisk in the VM config XML should be updated.</para>
        /// </summary>
        public String Name { get; internal set; }

        /// <summary>
        /// The virtual machine to which this disk is attached, if any.
        /// </summary>
        public VirtualMachineInstance AttachedTo { get; internal set; }

        /// <summary>
        /// The user-friendly identifier for the disk.
        /// </summary>
        public String Label { get; internal set; }

        /// <summary>
        /// The name of the OS image from which this disk was created.
        /// </summary>
        public String SourceImage { get; internal set; }

        /// <summary>
        /// Only this assembly constructs disks, so the values always come from mapped service data.
        /// </summary>
        internal VirtualMachineDisk() { }

        /// <summary>
        /// attachedTo may be null for a disk that no virtual machine uses.
        /// </summary>
        internal VirtualMachineDisk(String name, VirtualMachineInstance attachedTo, String label, String sourceImage)
        {
            Name = name;
            AttachedTo = attachedTo;
            Label = label;
            SourceImage = sourceImage;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            // A null AttachedTo is printed as "nobody"; Label is printed under the heading
            // Location.
            return String.Format("[VirtualMachineDisk]: Name={0}, AttachedTo={1}, Location={2}, SourceImage={3};",
                Name, AttachedTo != null ? AttachedTo.ToString() : "nobody", Label, SourceImage);
        }
    }
}
