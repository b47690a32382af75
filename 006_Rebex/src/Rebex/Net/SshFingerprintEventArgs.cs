using System;

namespace Rebex.Net
{
	/// <summary>
	/// Contains arguments for server key validation.
	/// Server key information is provided to allow the user to decide whether
	/// to accept the key and complete the connection or to reject it.
	/// </summary>
	[Serializable]
	public class SshFingerprintEventArgs : EventArgs
	{
		readonly SshFingerprint _fingerprint;
		readonly SshPublicKey _serverKey;
		/// <summary>
		/// Starts false, so a handler that never sets Accept leaves the key not accepted.
		/// </summary>
		bool _accept;

		/// <summary>
		/// Initializes a new instance of the <see cref="SshFingerprintEventArgs"/> class 
		/// with the specified fingerprint.
		/// </summary>
		/// <param name="fingerprint">Server public key fingerprint.</param>
		public SshFingerprintEventArgs(SshFingerprint fingerprint)
		{
			// ServerKey stays null with this constructor, so handlers must check it before use.
			_fingerprint = fingerprint;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SshFingerprintEventArgs"/> class 
		/// with the specified public key.
		/// </summary>
		/// <param name="serverKey">Server public key.</param>
		public SshFingerprintEventArgs(SshPublicKey serverKey)
		{
			_serverKey = serverKey;
			// Fingerprint comes from the key, so both properties describe the same key; a null key
			// throws here.
			_fingerprint = serverKey.Fingerprint;
		}

		/// <summary>
		/// Gets the server public key fingerprint to be validated.
		/// </summary>
		/// <value>Server public key fingerprint.</value>
		public SshFingerprint Fingerprint
		{
			get { return _fingerprint; }
		}

		/// <summary>
		///  Gets the server public key (when available).
		/// </summary>
		/// <value>Server public key.</value>
		public SshPublicKey ServerKey
		{
			get { return _serverKey; }
		}

		/// <summary>
		/// Determines whether to accept or reject the key.
		/// </summary>
		/// <value>If <c>true</c>, the key is accepted.</value>
		public bool Accept
		{
			get { return _accept; }
			set { _accept = value; }
		}
	}
}
