using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM;
using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM.Collections;
namespace ELLEDEX.Monitor.CloudManagement.Azure.Types.Cache
{
    /// <summary>
    /// Wraps one cached value with its lifetime. ExpirationTimeInSeconds overrides the base State
    /// member and returns Expiration.
    /// </summary>
    internal class Cache<T> : State
    {
        public Cache(T item)
            : base()
        {
            // New entries last 5 seconds unless Expiration is changed.
            this.Expiration = 5;
            this.Item = item;
            // Stamped at creation, so a new entry counts as fresh straight away.
            this.UpdateTimeStamp();
        }

        /// <summary>
        /// Gets or sets the expiration.
        /// </summary>
        /// <value>
        /// The expiration.
        /// </value>
        public long Expiration { get; set; }

        /// <summary>
        /// Gets or sets the item.
        /// </summary>
        /// <value>
        /// The item.
        /// </value>
        public T Item { get; set; }

        /// <summary>
        /// Gets the expiration time in seconds.
        /// </summary>
        /// <value>
        /// The expiration time in seconds.
        /// </value>
        public override long ExpirationTimeInSeconds
        {
            get
            {
                return this.Expiration;
            }
        }

        /// <summary>
        /// Updates the Cached item.
        /// </summary>
        /// <param name="item">The item.</param>
        public void Update(T item)
        {
            this.Item = item;
            // The timestamp is renewed after the item is replaced, so a replaced entry counts as
            // fresh for a full period again.
            this.UpdateTimeStamp();
        }
    }
}
