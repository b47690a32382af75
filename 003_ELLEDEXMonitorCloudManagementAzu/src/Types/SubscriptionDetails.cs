using System;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Types
{
    /// <summary>
    /// Information about an Azure subscription.
    /// </summary>
    public class SubscriptionDetails
    {
        /// <summary>
        /// Id for the subscription.
        /// </summary>
        /// <value>The id.</value>
        public String Id { get; internal set; }

        /// <summary>
        /// Name of the subscription.
        /// </summary>
        /// <value>The name.</value>
        public String Name { get; internal set; }

        /// <summary>
        /// Current subscription status.
        /// </summary>
        /// <value>The status.</value>
        public SubscriptionStatus Status { get; internal set; }

        /// <summary>
        /// Email address for the account administrator.
        /// </summary>
        /// <value>The account admin email.</value>
        public String AccountAdminEmail { get; internal set; }

        /// <summary>
        /// Email address for the service administrator.
        /// </summary>
        /// <value>The service admin email.</value>
        public String ServiceAdminEmail { get; internal set; }

        /// <summary>
        /// The maximum number of cores that can be provisioned at one time.
        /// </summary>
        /// <value>The max core count.</value>
        public Int32 MaxCoreCount { get; internal set; }

        /// <summary>
        /// The maximum number of storage accounts that can be provisioned at once.
        /// </summary>
        /// <value>The max storage accounts.</value>
        public Int32 MaxStorageAccounts { get; internal set; }

        /// <summary>
        /// The maximum number of hosted services that can be provisioned at once.
        /// </summary>
        /// <value>The max hosted services.</value>
        public Int32 MaxHostedServices { get; internal set; }

        /// <summary>
        /// The number of cores currently provisioned and in use.
        /// </summary>
        /// <value>The current core count.</value>
        public Int32 CurrentCoreCount { get; internal set; }

        /// <summary>
        /// The number of hosted services currently provised and in use.
        /// </summary>
        /// <value>The current hosted services.</value>
        public Int32 CurrentHostedServices { get; internal set; }

        /// <summary>
        /// The number of storage accounts currently provisoned and in use.
        /// </summary>
        /// <value>The current storage accounts.</value>
        public Int32 CurrentStorageAccounts { get; internal set; }

        /// <summary>
        /// Only code inside this assembly can create an instance, so every value arrives from a
        /// mapped subscription response rather than from callers.
        /// </summary>
        internal SubscriptionDetails() { }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            // All eleven properties are printed in declaration order; a new property has to be
            // added both to the format string and to the argument list, or the indexes stop
            // matching.
            return String.Format(
                "[SubscriptionDetails]: Id={0}, Name={1}, Status={2}, AccountAdminEmail={3},"
              + " ServiceAdminEmail={4}, MaxCoreCount={5}, MaxStorageAccounts={6},"
              + " MaxHostedServices={7}, CurrentCoreCount={8}, CurrentHostedServices={9},"
              + " CurrentStorageAccounts={10};",
                Id, Name, Status, AccountAdminEmail,
                ServiceAdminEmail, MaxCoreCount, MaxStorageAccounts,
                MaxHostedServices, CurrentCoreCount,
                CurrentHostedServices, CurrentStorageAccounts
            );
        }
    }
}
