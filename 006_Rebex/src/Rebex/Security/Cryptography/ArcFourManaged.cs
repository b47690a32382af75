using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// Provides access to the managed ARCFOUR symmetric streaming cipher implementation.
	/// </summary>
	public class ArcFourManaged : ArcFour
	{
		/// <summary>
		/// Creates new instance of the <see cref="ArcFourManaged"/> class.
		/// </summary>
		public ArcFourManaged()
			: this(false)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ArcFourManaged"/> class.
		/// </summary>
		internal ArcFourManaged(bool naked)
		{
			// Only the internal path with naked true skips the FIPS check; the public constructor
			// always applies it.
			if (!naked)
			{
				if (CryptoHelper.UseFipsAlgorithmsOnly)
					throw new CryptographicException("Algorithm not supported in FIPS-compliant mode.");
			}
		}

		/// <summary>
		/// Creates a symmetric decryptor object.
		/// </summary>
		/// <param name="rgbKey">The key for the ARC4 algorithm. </param>
		/// <param name="rgbIV">Not used.</param>
		/// <returns>A symmetric decryptor object.</returns>
		public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
		{
			return new Rc4Transform(rgbKey);
		}

		/// <summary>
		/// Creates a symmetric encryptor object.
		/// </summary>
		/// <param name="rgbKey">The key for the ARC4 algorithm. </param>
		/// <param name="rgbIV">Not used.</param>
		/// <returns>A symmetric encryptor object.</returns>
		public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
		{
			// RC4 XORs a key-derived keystream with the data, so encryption is the same transform
			// as decryption and the IV is ignored.
			return CreateDecryptor(rgbKey, rgbIV);
		}
	}
}
