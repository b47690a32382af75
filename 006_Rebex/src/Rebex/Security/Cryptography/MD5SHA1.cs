using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Implements combined MD5/SHA1 hash algorithm (needed for TLS 1.0 and  lower).
	/// </summary>
	public class MD5SHA1 : HashAlgorithm
	{
		private HashAlgorithm _md5;
		private HashAlgorithm _sha1;

		/// <summary>
		/// Initializes a new instance of <see cref="Rebex.Security.Cryptography.MD5SHA1"/> class.
		/// </summary>
		public MD5SHA1()
		{
			// The digest is the 16-byte MD5 followed by the 20-byte SHA-1, 36 bytes or 288 bits.
			HashSizeValue = (16 + 20) * 8;
			_md5 = HashingAlgorithm.Create(HashingAlgorithmId.MD5, true);
			_sha1 = HashingAlgorithm.Create(HashingAlgorithmId.SHA1, false);
		}

		/// <summary>
		/// Creates an instance of <see cref="Rebex.Security.Cryptography.MD5SHA1"/> class.
		/// </summary>
		/// <returns>
		/// A <see cref="Rebex.Security.Cryptography.MD5SHA1"/> object.
		/// </returns>
		public static new MD5SHA1 Create()
		{
			return new MD5SHA1();
		}

		/// <summary>
		/// Initializes an implementation of <see cref="Rebex.Security.Cryptography.MD5SHA1"/>.
		/// </summary>
		public override void Initialize()
		{
			// Both inner algorithms are reset together; the MD5 and SHA1 properties expose these
			// same instances, so feeding them directly changes the combined result.
			_md5.Initialize();
			_sha1.Initialize();
		}

		/// <summary>
		/// Routes data written to the object into the <see cref="Rebex.Security.Cryptography.MD5SHA1"/> hash algorithm for computing the hash.
		/// </summary>
		/// <param name="array">The input to compute the hash code for.</param>
		/// <param name="ibStart">The offset into the byte array from which to begin using data.</param>
		/// <param name="cbSize">The number of bytes in the byte array to use as data.</param>
		protected override void HashCore(byte[] array, int ibStart, int cbSize)
		{
			// Both digests must see identical bytes in identical order, or the two halves describe
			// different data.
			int written1 = _md5.TransformBlock(array, ibStart, cbSize, array, ibStart);
			int written2 = _sha1.TransformBlock(array, ibStart, cbSize, array, ibStart);
		}

		/// <summary>
		/// Gets the MD5 hashing algorithm used by this MD5SHA1 hashing algorithm.
		/// </summary>
		public HashAlgorithm MD5 { get { return _md5; } }

		/// <summary>
		/// Gets the SHA1 hashing algorithm used by this MD5SHA1 hashing algorithm.
		/// </summary>
		public HashAlgorithm SHA1 { get { return _sha1; } }

		/// <summary>
		/// Finalizes the hash computation after the last data is processed by the cryptographic stream object.
		/// </summary>
		/// <returns>The computed hash code.</returns>
		protected override byte[] HashFinal()
		{
			byte[] retval = new byte[16 + 20];

			// Finish up both buffers.
			byte[] md5 = _md5.TransformFinalBlock(retval, 0, 0); // passing an empty array
			byte[] sha1 = _sha1.TransformFinalBlock(retval, 0, 0); // passing an empty array

			// The layout is fixed, with MD5 in bytes 0-15 and SHA-1 in bytes 16-35.
			Array.Copy(_md5.Hash, 0, retval, 0, 16);
			Array.Copy(_sha1.Hash, 0, retval, 16, 20);

			return retval;
		}

		protected override void Dispose(bool disposing)
		{
			if (!disposing)
				return;
			// Inner algorithms are cleared only on explicit disposal, not from a finalizer.
			_md5.Clear();
			_sha1.Clear();
		}
	}
}
