using System;
using System.Globalization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Types
{
    /// <summary>
    /// Some overview information for the Azure subscription.
    /// </summary>
    public class Overview
    {
        /// <summary>
        /// Id for the subscription our overview information is for.
        /// </summary>
        public String SubscriptionId { get; internal set; }
        
        /// <summary>
        /// Indicates whether there is an error condition occurring.
        /// </summary>
        public Boolean IsError { get; internal set; }

        /// <summary>
        /// If <see cref="IsError"/> is <c>true</c>, contains the error description.
        /// </summary>
        public String ErrorDescription { get; internal set; }

        /// <summary>
        /// The total number of virtual machines in the subscription.
        /// </summary>
        public Int32? VirtualMachines { get; internal set; }

        /// <summary>
        /// Created only inside this assembly when an overview is assembled.
        /// </summary>
        internal Overview() { }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            // A null or empty ErrorDescription prints as "-empty-" and an unset VirtualMachines as
            // "-missing-". The count is formatted with the invariant culture so the text does not
            // depend on regional settings.
            return String.Format("[Overview]: SubscriptionId={0}, IsError={1}, ErrorDescription={2}, VirtualMachines={3};",
                SubscriptionId, IsError ? "Yes" : "No", String.IsNullOrEmpty(ErrorDescription) ? "-empty-" : ErrorDescription,
                VirtualMachines.HasValue ? VirtualMachines.Value.ToString(CultureInfo.InvariantCulture) : "-missing-");
        }
    }
}
