using Rebex;
using Rebex.Security.Certificates;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Represents a Netscape request to generate certificate from a public key and challenged provided.
	/// </summary>
	/// <remarks>
	/// The class processes authentication requests in Signed Public Key and Challenge (SPKAC) format.
	/// </remarks>
	public class SignedPublicKeyAndChallenge : ISerializable
	{
		/// <summary>
		/// Tag 0 keeps the encoded public key and challenge. Modified parses these bytes into
		/// m_spkacInfo, and Validate hashes the same bytes.
		/// </summary>
		private EncodedData m_publicKeyAndChallenge;
		private AlgorithmIdentifier m_signatureAlgorithm;
		private BitString m_signature;
		private SpkacInfo m_spkacInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="SignedPublicKeyAndChallenge"/> class from the 
		/// provided Netscape public-key request.
		/// </summary>
		/// <param name="request">The byte array containing the Netscape public-key request.</param>
		public SignedPublicKeyAndChallenge(byte[] request)
		{
			// Unlike CertificationRequest, there is no null, empty or PEM handling here, so the
			// bytes must be the encoded structure.
			Asn1Helper.Deserialize(this, request);
		}

		/// <summary>
		/// Validates the request against the expected challenge.
		/// </summary>
		/// <param name="challenge">The challenge.</param>
		/// <returns><b>true</b> if validation succeed; otherwise <b>false</b>.</returns>
		public bool Validate(string challenge)
		{
			// The hash algorithm is taken from the signature algorithm. If it has no hashing
			// implementation, this throws instead of returning false.
			SignatureHashAlgorithm signatureHashAlgorithm = m_signatureAlgorithm.GetSignatureHashAlgorithm();
			AlgorithmIdentifier hashAlgorithmIdendifier = AlgorithmIdentifier.GetInstance(signatureHashAlgorithm);
			HashingAlgorithm hashingAlgorithm = hashAlgorithmIdendifier.CreateHashingAlgorithm();
			if (hashingAlgorithm == null)
				throw new CryptographicException("Unsupported hash algorithm.");
			byte[] hash = hashingAlgorithm.ComputeHash(m_publicKeyAndChallenge.Data);

			// The signature is checked with the public key carried inside the request itself.
			using (AsymmetricKeyAlgorithm key = new AsymmetricKeyAlgorithm())
			{
				key.ImportKey(m_spkacInfo.PublicKey);
				if (!key.VerifyHash(hash, signatureHashAlgorithm, m_signature.Data))
					return false;
			}

			// The challenge is only compared once the signature holds. The comparison is ordinal
			// and case-sensitive.
			if (m_spkacInfo.Challenge != challenge)
				return false;

			return true;
		}

		/// <summary>
		/// Gets the public key of the requester.
		/// </summary>
		public PublicKeyInfo PublicKey
		{
			get { return m_spkacInfo.PublicKey; }
		}

		/// <summary>
		/// Gets the public key of the requester.
		/// </summary>
		[System.Obsolete("This property is deprecated. Use PublicKey property instead.", false)]
		public SubjectPublicKeyInfo PublicKeyInfo
		{
			get { return m_spkacInfo.PublicKey.GetSubjectPublicKeyInfo(); }
		}

		#region ISerializable Members

		void ISerializable.WriteTo(Asn1Type type, bool constructed, int tag)
		{
			Asn1Helper.ValidateType(Asn1Type.Sequence, type, constructed);
		}

		ISerializable ISerializable.CreateInstance(Asn1Type type, bool constructed, int tag)
		{
			switch (tag)
			{
				case 0:
					m_publicKeyAndChallenge = new EncodedData();
					return m_publicKeyAndChallenge;

				case 1:
					m_signatureAlgorithm = new AlgorithmIdentifier();
					return m_signatureAlgorithm;

				case 2:
					m_signature = new BitString();
					return m_signature;

				default:
					return null;
			}
		}

		void ISerializable.Decode(byte[] data, int offset, int length)
		{
		}

		/// <summary>
		/// All three parts must be present before the inner structure is parsed, because that parse
		/// reads m_publicKeyAndChallenge.Data.
		/// </summary>
		void ISerializable.Modified()
		{
			if (m_publicKeyAndChallenge == null)
				throw new CryptographicException("Public key and challenge not found in SPKAC.");

			if (m_signatureAlgorithm == null)
				throw new CryptographicException("Signature algorithm not found in SPKAC.");

			if (m_signature == null)
				throw new CryptographicException("Signature not found in SPKAC.");

			m_spkacInfo = new SpkacInfo();
			Asn1Helper.Deserialize(m_spkacInfo, m_publicKeyAndChallenge.Data);
		}

		void ISerializable.Accept(Asn1Writer writer)
		{
			writer.WriteRaw(m_publicKeyAndChallenge, m_signatureAlgorithm, m_signature);
		}

		#endregion
	}
}
