using System;
using System.Collections;

namespace Rebex.Net
{
    /// <summary>
    /// Provides a capability of session caching to enable multiple clients 
    /// to reuse TLS sessions created by a connection on another client.
    /// </summary>
	public class TlsSession
	{
		private string externalId;
		private int createdTime;
		private int lastUsedTime;
		private byte[] sessionId;
		private byte[] sessionNetworkPendingSave;
		private VY cipherPendingSave;
		private VY macPendingSave;
		private int entity;
		private int usedInSocket;

		/// <summary>
		/// Constructs a new TLS session.
		/// </summary>
		/// <param name="externalId">External session identifier.</param>
		/// <param name="sessionId">TLS session identifier.</param>
		/// <param name="network">Session cryptographic parameters pending to save.</param>
		/// <param name="mac">Session MAC algorithms pending to save.</param>
		/// <param name="cipher">Session cipher suite pending to save.</param>
		/// <param name="entity">Session endpoint mode.</param>
		internal TlsSession(string externalId, byte[] sessionId, byte[] network, VY mac, VY cipher, int entity)
		{
			this.externalId = externalId;
			// Both timestamps start at the same tick. Environment.TickCount wraps to negative
			// about every 24.9 days, so these values are only compared by subtraction, never by
			// order.
			this.createdTime = this.lastUsedTime = System.Environment.TickCount;
			this.sessionId = sessionId;
			this.sessionNetworkPendingSave = network;
			this.macPendingSave = mac;
			this.cipherPendingSave = cipher;
			this.entity = entity;
			this.usedInSocket = 0;
		}

		/// <summary>
		/// Gets an external session identifier.
		/// </summary>
		internal string ExternalId
		{
			get { return this.externalId; }
		}

		/// <summary>
		/// Gets an interal session creation time.
		/// </summary>
		internal int CreatedTime
		{
			get { return this.createdTime; }
		}

		/// <summary>
		/// Gets an interal session last usage time.
		/// </summary>
		internal int LastUsedTime
		{
			get { return lastUsedTime; }
		}

		/// <summary>
		/// Update last usage time and increment usage in connection counter.
		/// </summary>
		internal void MarkAsUsed()
		{
			// The cap stops the counter from wrapping to a negative value. ReleaseByTime treats
			// zero as unused and anything else as used, so the counter must not return to zero.
			if(this.usedInSocket < int.MaxValue)
			{
				this.usedInSocket = this.usedInSocket + 1;
			}
			this.lastUsedTime = System.Environment.TickCount;
		}

		#region static methods

		/// <summary>
		/// Keys are external session names. Values are either real sessions or reservation
		/// placeholders, which have a null ExternalId.
		/// </summary>
		private static Hashtable hashtable = new Hashtable();
		private static int lastCleanupTime = System.Environment.TickCount;

		/// <summary>
		/// Gets the session cache synchronization object.
		/// </summary>
		internal static object SyncRoot
		{
			get { return hashtable.SyncRoot; }
		}

		/// <summary>
		/// Determines whether a session is already in the session cache.
		/// </summary>
		/// <param name="name">The external session name.</param>
		/// <returns><b>True</b> if a session with a specified name is already in the cache; otherwise <b>false</b></returns>
		internal static bool IsInCache(string name)
		{
			lock (TlsSession.SyncRoot)
			{
				return hashtable.ContainsKey(name);
			}
		}

		/// <summary>
		/// Adds a <see cref="TlsSession"/> object to the session cache.
		/// </summary>
		/// <param name="name">The external session name.</param>
		/// <param name="session">Session object to add.</param>
		internal static void AddToCache(string name, TlsSession session)
		{
			lock (TlsSession.SyncRoot)
			{
				TlsSession existingSession = (TlsSession)hashtable[name];
				// A reservation placeholder has a null ExternalId, so it may be replaced. Only a
				// real session already stored under the name causes the exception.
				if (existingSession != null && existingSession.ExternalId != null)
				{
					throw new ArgumentException(Resources.SessionAlreadyCached);
				}
				hashtable[name] = session;
			}
		}

		/// <summary>
		/// Mark name as a session reservation, i.e. the first connection
		/// that connects successfully should add its session with this name.
		/// </summary>
		/// <param name="name">The external session name.</param>
		internal static void AddAsReservationInCache(string name)
		{
			lock (TlsSession.SyncRoot)
			{
				// Hashtable.Add throws ArgumentException if the name is already present, including
				// when it is already reserved, unlike the indexer used in AddToCache.
				hashtable.Add(name, new TlsSession(null, null, null, null, null, 0));
			}
		}

		/// <summary>
		/// Gets a first <see cref="TlsSession"/> object from the session cache that has specified name.
		/// </summary>
		/// <param name="name">The external session name.</param>
		/// <returns>Cached <see cref="TlsSession"/> object if any cached session with given name exists, otherwise <b>null</b>.</returns>
		internal static TlsSession GetFromCache(string name)
		{
			// The indexer yields null for an unknown name. A reservation placeholder is returned
			// as it is, with a null SessionId, and MarkAsUsed moves it into the 30-minute
			// retention group.
			TlsSession session = ((TlsSession)hashtable[name]);
			if (session != null)
			{
				session.MarkAsUsed();
			}
			return session;
		}

		/// <summary>
		/// Converts byte array to Base64 string.
		/// </summary>
		/// <param name="data">The input data.</param>
		/// <returns>A string that represents the input data in Base64 without trailing '=' characters.</returns>
		internal static string ToBase64String(byte[] data)
		{
			// Null or empty input yields null, not an empty string.
			if (data == null || data.Length == 0)
			{
				return null;
			}
			// Example: 16 bytes encode to 24 characters ending in "==", which leaves 22
			// characters. 32 bytes encode to 44 characters with one '=', which leaves 43.
			string result = System.Convert.ToBase64String(data, 0, data.Length).TrimEnd('=');
			return result;
		}

		/// <summary>
		/// Releases internal sessions by time.
		/// </summary>
		internal static void ReleaseByTime()
		{
			lock (TlsSession.SyncRoot)
			{
				int now = System.Environment.TickCount;
				// Subtraction is unchecked, so the elapsed milliseconds stay correct across a
				// TickCount wrap as long as the real interval is under about 24.8 days.
				int cleanupTimeDiff = now - lastCleanupTime;
				if (cleanupTimeDiff < 60000)
				{
					// do not remove sessions more often than a minute
					return;
				}

				// always store a minimum number of sessions to reestablish faster
				if (hashtable.Count < 100)
				{
					return;
				}

				// This is set only after the count check passes. A cache below 100 entries is
				// therefore checked again on the next call instead of waiting another minute.
				lastCleanupTime = now;

				// Keys are collected first because removing entries from a Hashtable while
				// enumerating it throws InvalidOperationException.
				ArrayList toRemove = new ArrayList();
				foreach (DictionaryEntry entry in hashtable)
				{
					TlsSession session = (TlsSession)entry.Value;
					int lastUsedTimeDiff = now - session.LastUsedTime;
					if(session.UsedInSocket == 0)
					{
						// incomplete or unused sessions are released after 5 minutes
						if(lastUsedTimeDiff > 300000)
						{
							toRemove.Add(entry.Key);
						}
					}
					else
					{
						// after using the session, it can be sent to server, therefore release after 30 minutes
						if(lastUsedTimeDiff > 1800000)
						{
							toRemove.Add(entry.Key);
						}
						else
						{
							// release the session even if it is being used on 1 day (RFC 2246 says it should be released from server cache deafult after 1 day)
							int createTimeDiff = now - session.CreatedTime;
							// 24 * 3600000 = 86,400,000 ms, which is one day and well within int
							// range.
							if (createTimeDiff > 24 * 3600000)
							{
								toRemove.Add(entry.Key);
							}
						}
					}
				}

				// The cast to string[] holds because every key enters through methods that take a
				// string name.
				string[] removeFromTime = (string[])toRemove.ToArray(typeof(string));
				for (int i = 0; i < removeFromTime.Length; ++i)
				{
					hashtable.Remove(removeFromTime[i]);
				}
			}
		}

		#endregion

		#region internal methods for caching shared sessions

		/// <summary>
		/// Gets the TLS session id.
		/// </summary>
		internal byte[] SessionId
		{
			get { return sessionId; }
		}

		/// <summary>
		/// Gets serialized session network parameters.
		/// </summary>
		internal byte[] SessionNetworkPendingSave
		{
			get { return sessionNetworkPendingSave; }
		}

		/// <summary>
		/// Gets session cipher suite.
		/// </summary>
		internal VY CipherPendingSave
		{
			get { return cipherPendingSave; }
		}

		/// <summary>
		/// Gets session MAC algorithms.
		/// </summary>
		internal VY MacPendingSave
		{
			get { return macPendingSave; }
		}

		/// <summary>
		/// Session endpoint mode.
		/// </summary>
		internal int Entity
		{
			get { return this.entity; }
		}

		/// <summary>
		/// Represents number of times this session was used in an SSL connection.
		/// </summary>
		internal int UsedInSocket
		{
			get { return usedInSocket; }
		}

		#endregion
	}
}
