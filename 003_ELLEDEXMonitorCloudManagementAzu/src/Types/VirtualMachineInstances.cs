using System;
namespace ELLEDEX.Monitor.CloudManagement.Azure.Types
{
    using System.Linq;

    public class VirtualMachineInstances
    {
        /// <summary>
        /// Leaves Instances null, so ToString throws until Instances is set.
        /// </summary>
        internal VirtualMachineInstances()
        {
        }

        internal VirtualMachineInstances(System.Collections.Generic.List<VirtualMachineInstance> instances)
        {
            // A null list is replaced with an empty one, so Count and Aggregate below never see
            // null.
            this.Instances = instances ?? new System.Collections.Generic.List<VirtualMachineInstance>();
        }

        /// <summary>
        /// Gets or sets the instances.
        /// </summary>
        /// <value>
        /// The instances.
        /// </value>
        public System.Collections.Generic.List<VirtualMachineInstance> Instances { get; internal set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // An empty list prints "-empty-". Instances "a" and "b" print "a;b;".
            return string.Format("[VirtualMachine]: Instances={0}", this.Instances.Count > 0 ? this.Instances.Aggregate("", (current, item) => current + (item + ";")) : "-empty-");
        }
    }
}
