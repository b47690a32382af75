using System;
using System.Runtime.Serialization;

namespace ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy
{
    /// <summary>
    /// Represents an Azure subscription.
    /// </summary>
    [DataContract(Namespace = "http://schemas.microsoft.com/windowsazure", Name = "Subscription")]
    internal class Subscription
    {
        private String id;
        private String name;
        private SubscriptionStatus status;
        private String accountAdminEmail;
        private String serviceAdminEmail;
        private Int32 maxCoreCount;
        private Int32 maxStorageAccounts;
        private Int32 maxHostedServices;
        private Int32 currentCoreCount;
        private Int32 currentHostedServices;
        private Int32 currentStorageAccounts;

        /// <summary>
        /// The ID of the subscription.
        /// </summary>
        [DataMember(Order = 0, Name = "SubscriptionID")]
        public String ID
        {
            get { return id; }
            set { id = value; }
        }

        /// <summary>
        /// The name of the subscription.
        /// </summary>
        [DataMember(Order = 1, Name = "SubscriptionName")]
        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Subscription status.
        /// </summary>
        [DataMember(Order = 2, Name = "SubscriptionStatus")]
        public SubscriptionStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Live ID for the account admin.
        /// </summary>
        [DataMember(Order = 3, Name = "AccountAdminLiveEmailId")]
        public String AccountAdminEmail
        {
            get { return accountAdminEmail; }
            set { accountAdminEmail = value; }
        }

        /// <summary>
        /// Live ID for the service admin.
        /// </summary>
        [DataMember(Order = 4, Name = "ServiceAdminLiveEmailId")]
        public String ServiceAdminEmail
        {
            get { return serviceAdminEmail; }
            set { serviceAdminEmail = value; }
        }

        /// <summary>
        /// The maximum number of cores in this subscription.
        /// </summary>
        [DataMember(Order = 5, Name = "MaxCoreCount")]
        public Int32 MaxCoreCount
        {
            get { return maxCoreCount; }
            set { maxCoreCount = value; }
        }

        /// <summary>
        /// The maximum number of storage accounts allowed in this subscription.
        /// </summary>
        [DataMember(Order = 6, Name = "MaxStorageAccounts")]
        public Int32 MaxStorageAccounts
        {
            get { return maxStorageAccounts; }
            set { maxStorageAccounts = value; }
        }

        /// <summary>
        /// The maximum number of hosted services allowed in this subscription.
        /// </summary>
        [DataMember(Order = 7, Name = "MaxHostedServices")]
        public Int32 MaxHostedServices
        {
            get { return maxHostedServices; }
            set { maxHostedServices = value; }
        }

        /// <summary>
        /// The current number of cores in use in this subscription.
        /// </summary>
        [DataMember(Order = 8, Name = "CurrentCoreCount")]
        public Int32 CurrentCoreCount
        {
            get { return currentCoreCount; }
            set { currentCoreCount = value; }
        }

        /// <summary>
        /// The current number of hosted services in this subscription.
        /// </summary>
        [DataMember(Order = 9, Name = "CurrentHostedServices")]
        public Int32 CurrentHostedServices
        {
            get { return currentHostedServices; }
            set { currentHostedServices = value; }
        }

        /// <summary>
        /// The current number of storage accounts in this subscription.
        /// </summary>
        [DataMember(Order = 10, Name = "CurrentStorageAccounts")]
        public Int32 CurrentStorageAccounts
        {
            get { return currentStorageAccounts; }
            set { currentStorageAccounts = value; }
        }
    }
}
