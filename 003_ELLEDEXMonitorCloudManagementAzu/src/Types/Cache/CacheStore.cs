namespace ELLEDEX.Monitor.CloudManagement.Azure.Types.Cache
{
    using System.Collections.Generic;

    /// <summary>
    /// Holds the cached results: one slot per kind of query, plus a list for per-instance details.
    /// </summary>
    internal class CacheStore
    {
        public CacheStore()
        { 
            // Only the details list is created here. The three single caches stay null until first
            // assigned, so readers must check them.
            this.VirtualMachineInstanceDetailsCacheList = new List<Cache<VirtualMachineInstanceDetails>>();
        }

        /// <summary>
        /// Gets or sets the overview cache.
        /// </summary>
        /// <value>
        /// The overview cache.
        /// </value>
        public Cache<Overview> OverviewCache { get; set; }

        /// <summary>
        /// Gets or sets the virtual machines cache.
        /// </summary>
        /// <value>
        /// The virtual machines cache.
        /// </value>
        public Cache<VirtualMachineInstances> VirtualMachinesCache { get; set; }

        /// <summary>
        /// Gets or sets the subscription details cache.
        /// </summary>
        /// <value>
        /// The subscription details cache.
        /// </value>
        public Cache<SubscriptionDetails> SubscriptionDetailsCache { get; set; }

        public List<Cache<VirtualMachineInstanceDetails>> VirtualMachineInstanceDetailsCacheList { get;  set; }
    }
}
