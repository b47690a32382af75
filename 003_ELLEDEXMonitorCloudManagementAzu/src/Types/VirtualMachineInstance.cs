using System;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Types
{
    /// <summary>
    /// Represents an instance of a provisioned VM.
    /// </summary>
    public class VirtualMachineInstance : IEquatable<VirtualMachineInstance>
    {
        /// <summary>
        /// The name of the hosted service in which this VM is running.
        /// </summary>
        internal String HostedServiceName { get; set; }

        /// <summary>
        /// The name of the deployment to which this VM belongs.
        /// </summary>
        internal String DeploymentName { get; set; }

        /// <summary>
        /// The name of this instance.
        /// </summary>
        public String Name { get; internal set; }

        /// <summary>
        /// The current status of this instance.
        /// </summary>
        public VirtualMachineInstanceStatus Status { get; internal set; }

        /// <summary>
        /// Only this assembly creates instances, filling them from deployment data.
        /// </summary>
        internal VirtualMachineInstance() { }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the other parameter; otherwise, false.
        /// </returns>
        public Boolean Equals(VirtualMachineInstance other)
        {
            // Status is part of equality, so the same VM compared before and after a state change
            // is not equal. A null other throws NullReferenceException. Object.Equals and
            // GetHashCode are not overridden, so hashed collections still compare by reference.
            return Name == other.Name && Status == other.Status 
                && HostedServiceName == other.HostedServiceName
                && DeploymentName == other.DeploymentName;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            // HostedServiceName and DeploymentName are internal and are left out of the text.
            return String.Format("[VirtualMachineInstance]: Name={0}, Status={1};", Name, Status);
        }
    }
}
