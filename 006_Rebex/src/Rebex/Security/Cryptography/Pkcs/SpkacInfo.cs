/*
 * Holds the signed body of a SPKAC request: the requester's public key followed by a challenge
 * string. Decoding assigns element 0 to the key and element 1 to the challenge. Modified raises
 * CryptographicException if either one is missing. Accept writes both back in the same order.
 * Challenge and GetRSAParameters depend on these fields, so they are usable only after decoding.
 */
using System.Security.Cryptography;
using Rebex;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class SpkacInfo : ISerializable
	{
		private PublicKeyInfo m_publicKey;
		private Asn1String m_challenge;

		internal SpkacInfo()
		{
		}

		public string Challenge
		{
			// SignedPublicKeyAndChallenge.Validate compares this text with the expected challenge
			// using ordinal string equality.
			get { return m_challenge.ToString(); }
		}

		public RSAParameters GetRSAParameters()
		{
			// Delegates to the decoded key and adds no check of its own.
			return m_publicKey.GetRSAParameters();
		}

		public PublicKeyInfo PublicKey
		{
			get { return m_publicKey; }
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
					m_publicKey = new PublicKeyInfo();
					return m_publicKey;

				case 1:
					m_challenge = new Asn1String();
					return m_challenge;

				default:
					return null;
			}
		}

		void ISerializable.Decode(byte[] data, int offset, int length)
		{
		}

		void ISerializable.Modified()
		{
			if (m_publicKey == null)
				throw new CryptographicException("Public key info not found in public key and challenge.");

			if (m_challenge == null)
				throw new CryptographicException("Challenge not found in public key and challenge.");
		}

		void ISerializable.Accept(Asn1Writer writer)
		{
			writer.WriteRaw(m_publicKey, m_challenge);
		}

		#endregion
	}
}
