using System;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Types{
	/// <summary>Represents the state class of Amazon cloud watch.</summary>
	abstract class State
	{
		/// <summary>
		/// This stays at DateTime.MinValue until UpdateTimeStamp is first called, so an item with a
		/// positive lifetime counts as expired before that.
		/// </summary>
		private DateTime updatedDateTime;

		/// <summary>Gets the expiration time in seconds.</summary>
		/// <value>The seconds to expire.</value>
		public virtual long ExpirationTimeInSeconds { get { return 0L; } }

		/// <summary>Gets the last updated.</summary>
		/// <returns>
		/// The instance of type <see cref="T:System.DateTime"/> type.
		/// </returns>
		public DateTime GetLastUpdated()
		{
			return this.updatedDateTime;
		}

		/// <summary>Determines whether this instance is expired.</summary>
		/// <returns>
		///   <c>true</c> if this instance is expired; otherwise, <c>false</c>.
		/// </returns>
		public bool IsExpired()
		{
			// This uses the subclass's own lifetime and the local clock.
			return this.IsExpired(this.ExpirationTimeInSeconds, DateTime.Now);
		}
			
		/// <summary>Determines whether the specified seconds is expired.</summary>
		/// <param name="seconds">The seconds.</param>
		/// <returns>
		///   <c>true</c> if the specified seconds is expired; otherwise, <c>false</c>.
		/// </returns>
		public bool IsExpired(long seconds)
		{
			return this.IsExpired(seconds, DateTime.Now);
		}
			
		/// <summary>Determines whether the specified seconds is expired.</summary>
		/// <param name="seconds">The number of seconds to treat item state as expired.</param>
		/// <param name="comparisonDateTime">The comparison date.</param>
		/// <returns>
		///   <c>true</c> if the specified seconds is expired; otherwise, <c>false</c>.
		/// </returns>
		public bool IsExpired(long seconds, DateTime comparisonDateTime)
		{
			// A lifetime of zero or less means the item never expires, even when a positive
			// seconds value is passed in.
			if (this.ExpirationTimeInSeconds <= 0L)
				return false;
			// Expired only when strictly more than the given seconds have passed. For example,
			// with 3600 seconds, 3600 elapsed is still fresh and 3601 is expired.
			return (comparisonDateTime - this.updatedDateTime).TotalSeconds > seconds;
		}
			
		/// <summary>Updates the TimeStamp.</summary>
		public void UpdateTimeStamp()
		{
			this.updatedDateTime = DateTime.Now;
		}
	}
}
