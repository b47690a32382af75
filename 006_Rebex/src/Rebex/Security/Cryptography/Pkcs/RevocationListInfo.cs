using System;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Stores information about revocation list.
	/// </summary>
	public class RevocationListInfo
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="RevocationListInfo" /> class.
		/// </summary>
		/// <remarks>
		/// <see cref="ThisUpdate"/> is set to the current time (without seconds) and <see cref="NextUpdate"/> is set to 7 days later
		/// by default.
		/// </remarks>
		public RevocationListInfo()
		{
			// Seconds are dropped. At 10:42:37, ThisUpdate becomes 10:42:00 and NextUpdate is
			// 10:42:00 seven days later.
			DateTime now = DateTime.Now;
			m_thisUpdate = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
			m_nextUpdate = m_thisUpdate.AddDays(7);
		}

		private DateTime m_thisUpdate;
		/// <summary>
		/// Gets or sets the time when this CRL was generated. 
		/// </summary>
		public DateTime ThisUpdate
		{
			get { return m_thisUpdate; }
			set
			{
				// The year is checked in UTC. A local 1970-01-01 00:30 in a UTC+1 zone is
				// 1969-12-31 23:30 UTC, so it is rejected.
				if (value.ToUniversalTime().Year < 1970)
					throw new System.ArgumentException("Invalid date.", "value");

				m_thisUpdate = value;
			}
		}

		private DateTime m_nextUpdate;
		/// <summary>
		/// Gets or sets the time by which the next CRL will be issued. A new CRL may be issued any time before <see cref="NextUpdate"/>.
		/// </summary>
		public DateTime NextUpdate
		{
			get { return m_nextUpdate; }
			set
			{
				if (value.ToUniversalTime().Year < 1970)
					throw new System.ArgumentException("Invalid date.", "value");

				m_nextUpdate = value;
			}
		}
	}
}
