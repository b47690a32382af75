/*
 * Holds one value with an expiry window in seconds, 15 by default. The constructor and Update
 * refresh the inherited timestamp, but setting Item directly does not.
 */
namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types
{
    internal class Cache<T> : State
    {
        private readonly long expirationTimeInSeconds;

        public Cache(T item, long expirationTimeInSeconds = 15)
        {
            this.expirationTimeInSeconds = expirationTimeInSeconds;
            Item                         = item;
            UpdateTimeStamp();
        }

        public T Item { get; set; }

        public override long ExpirationTimeInSeconds
        {
            get { return expirationTimeInSeconds; }
        }

        public void Update(T item)
        {
            Item = item;
            UpdateTimeStamp();
        }
    }
}
