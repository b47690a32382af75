using System.Security.Cryptography;
using Rebex.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Computes the <strong>MD4</strong> hash
	/// for the input data (managed version).
	/// </summary>
	public class MD4Managed : HashAlgorithm
	{
		private readonly MD4Core _provider;

		/// <summary>
		/// Initializes a new instance of the MD4 class.
		/// </summary>
		public MD4Managed() : this(false)
		{
		}

		/// <summary>
		/// Passing true skips the FIPS check, so internal callers can still create MD4 when only
		/// FIPS algorithms are allowed.
		/// </summary>
		internal MD4Managed(bool dummy)
		{
			if (!dummy)
			{
				if (CryptoHelper.UseFipsAlgorithmsOnly)
					throw new CryptographicException("Algorithm not supported in FIPS-compliant mode.");
			}

			// 128 bits matches the 16-byte array returned by GetHash.
			HashSizeValue = 128;
			_provider = new MD4Processor();
		}

		/// <summary>
		/// Gets md4 core.
		/// </summary>
		/// <returns>Md4 core.</returns>
		internal IHashTransform GetCore()
		{
			// Returns the live core, not a copy; feeding or resetting it also affects this
			// instance.
			return _provider;
		}

		/// <summary>
		/// Initializes an implementation of the <see cref="Rebex.Security.Cryptography.MD4Managed"/> 
		/// hash algorithm.
		/// </summary>
		public override void Initialize()
		{
			_provider.Reset();
		}

		/// <summary>
		/// Routes data written to the object into the <see cref="Rebex.Security.Cryptography.MD4Managed"/> 
		/// hash algorithm for computing the hash.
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
			// Stored in HashValue so the inherited Hash property reports this digest.
			HashValue = _provider.GetHash();
			return HashValue;
		}
	}
}
