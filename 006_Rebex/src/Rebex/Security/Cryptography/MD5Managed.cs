using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Computes the <strong>MD5</strong> hash
	/// for the input data (managed version).
	/// </summary>
	public class MD5Managed : MD5
	{
		private readonly MD4Core _provider;

		/// <summary>
		/// Initializes a new instance of the MD5 class.
		/// </summary>
		public MD5Managed() : this(false)
		{
		}

		/// <summary>
		/// Passing true skips the FIPS check, so internal callers can still create MD5 when only
		/// FIPS algorithms are allowed.
		/// </summary>
		internal MD5Managed(bool dummy)
		{
			if (!dummy)
			{
				if (CryptoHelper.UseFipsAlgorithmsOnly)
					throw new CryptographicException("Algorithm not supported in FIPS-compliant mode.");
			}

			HashSizeValue = 128;
			// Declared as MD4Core because MD5 reuses its buffering and padding; only the block
			// function differs.
			_provider = new MD5Core();
		}

		internal IHashTransform GetCore()
		{
			// Returns the live core, not a copy, so data fed through it also changes this
			// instance's state.
			return _provider;
		}

		/// <summary>
		/// Initializes an implementation of the <see cref="Rebex.Security.Cryptography.MD5Managed"/> 
		/// hash algorithm.
		/// </summary>
		public override void Initialize()
		{
			_provider.Reset();
		}

		/// <summary>
		/// Routes data written to the object into the <see cref="Rebex.Security.Cryptography.MD5Managed"/> 
		/// for computing the hash.
		/// </summary>
		/// <param name="buffer">The input to compute the hash code for.</param>
		/// <param name="offset">The offset into the byte array from which to begin using data.</param>
		/// <param name="count">The number of bytes in the byte array to use as data.</param>
		protected override void HashCore(byte[] buffer, int offset, int count)
		{
			_provider.Process(buffer, offset, count);
		}


		/// <summary>
		/// Finalizes the hash computation after the last data is processed by the
		/// cryptographic stream object.
		/// </summary>
		/// <returns>The computed hash code.</returns>
		protected override byte[] HashFinal()
		{
			HashValue = _provider.GetHash();
			return HashValue;
		}
	}
}
