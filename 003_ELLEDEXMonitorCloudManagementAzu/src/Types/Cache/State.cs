using System;
using ELLEDEX.Monitor.CloudManagement.Azure.API;
using ELLEDEX.Monitor.CloudManagement.Azure.Utils;
using System.Windows.Forms;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Types.Cache
{
    /// <summary>
    /// Defines an abstract class for console state provider classes.
    /// </summary>
    internal abstract class State
    {

        // The date and time when the state cache was last updated
        private DateTime updatedDateTime = new DateTime();

        /// <summary>
        /// Gets the number of seconds before the state cache expires.
        /// </summary>
        public virtual long ExpirationTimeInSeconds
        {
            // The base value 0 means a state never expires unless a subclass overrides this with a
            // positive number of seconds.
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Gets the date and time when the provider's state was last updated.
        /// </summary>
        public DateTime GetLastUpdated()
        {
            return this.updatedDateTime;
        }

        /// <summary>
        /// Determines whether the current state cache has expired, using the ExpirationTimeInSeconds.
        /// </summary>
        public Boolean IsExpired()
        {
            return IsExpired(ExpirationTimeInSeconds, DateTime.Now);
        }

        /// <summary>
        /// Determines whether the current state cache has expired regardless the ExpirationTimeInSeconds provider value.
        /// </summary>
        /// <param name="seconds">Data expiration time in seconds.</param>
        public Boolean IsExpired(long seconds)
        {
            return IsExpired(seconds, DateTime.Now);
        }

        /// <summary>
        /// Determines whether the current state cache has expired regardless the ExpirationTimeInSeconds provider value.
        /// </summary>
        /// <param name="seconds">Data expiration time in seconds.</param>
        /// <param name="comparisonDateTime">The date time used for comparison.</param>
        public Boolean IsExpired(long seconds, DateTime comparisonDateTime)
        {
            // The gate uses the provider's ExpirationTimeInSeconds, not the seconds argument: with
            // a value of zero or below, every overload returns false.
            if (ExpirationTimeInSeconds <= 0)
                return false;

            // Strictly greater: updated at 10:00:00 with seconds = 60, 10:01:00 is not expired and
            // 10:01:01 is. Before UpdateTimeStamp the timestamp is DateTime.MinValue, so any
            // positive limit reads as expired.
            return (comparisonDateTime - updatedDateTime).TotalSeconds > seconds;
        }

        /// <summary>
        /// Updates the timestamp for the current state cache.
        /// </summary>
        public void UpdateTimeStamp()
        {
            this.updatedDateTime = DateTime.Now;
        }

    }

}
