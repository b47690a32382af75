/*
 * Holds the signed body of a PKCS #10 request: the version, the subject name, the requester's
 * public key and a set of attributes. While decoding, CreateInstance hands out one node per
 * element and keeps it in a field. Modified then requires the first three elements and validates
 * the key. Accept writes the same elements back in the same order.
 */
using System.Security.Cryptography;
using Rebex;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class CertificationRequestInfo : ISerializable
	{
		private Asn1Integer m_version;
		private NameNode m_subject;
		private PublicKeyInfo m_publicKey;
		/// <summary>
		/// Created up front and never replaced, so Attributes is never null, even when the request
		/// carries no attribute set.
		/// </summary>
		private CryptographicAttributeCollection m_attributes = new CryptographicAttributeCollection();

		internal CertificationRequestInfo()
		{
		}

		public DistinguishedName Subject
		{
			// Valid only after decoding, because m_subject stays null until CreateInstance creates
			// it.
			get { return m_subject.Value; }
		}

		public CryptographicAttributeCollection Attributes
		{
			get { return m_attributes; }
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
					m_version = new Asn1Integer();
					return m_version;

				case 1:
					m_subject = new NameNode();
					return m_subject;

				case 2:
					m_publicKey = new PublicKeyInfo();
					return m_publicKey;

				case 0x10000:
					// The tagged wrapper decodes into the existing collection rather than a new
					// one.
					return new TaggedNode(m_attributes, 0, Asn1Type.Set);

				default:
					return null;
			}
		}

		void ISerializable.Decode(byte[] data, int offset, int length)
		{
		}

		void ISerializable.Modified()
		{
			if (m_version == null)
				throw new CryptographicException("Version not found in public key and challenge.");

			if (m_subject == null)
				throw new CryptographicException("Subject not found in public key and challenge.");

			if (m_publicKey == null)
				throw new CryptographicException("Public key info not found in public key and challenge.");

			// The key's own check runs only after all three required elements are known to be
			// present.
			m_publicKey.Validate();
		}

		void ISerializable.Accept(Asn1Writer writer)
		{
			// Write order matches the decode positions 0, 1 and 2, followed by the attribute set
			// as context tag 0.
			writer.WriteRaw(m_version, m_subject, m_publicKey, new TaggedNode(m_attributes, 0, Asn1Type.Set));
		}

		#endregion
	}
}
