/*
 * Carries a private key as an octet string inside context tag 0 of a sequence. An instance is
 * either built from raw key bytes or filled by decoding, and either way Accept writes it back.
 * CreateInstance answers only tag value 0x10000 and gives no node for any other element.
 */
using System.Security.Cryptography;
using Rebex;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class LabeledPrivateKeyInfo : ISerializable
	{
		private OctetString m_labeledPrivateKey;

		public LabeledPrivateKeyInfo(byte[] data)
		{
			m_labeledPrivateKey = new OctetString(data);
		}

		/// <summary>
		/// Used for decoding, and leaves the key null until the tagged element is read.
		/// </summary>
		internal LabeledPrivateKeyInfo()
		{
		}

		public byte[] PrivateKey
		{
			get
			{
				// Returns null when no key element was decoded.
				if (m_labeledPrivateKey == null)
					return null;

				return m_labeledPrivateKey.Data;
			}
		}

		void ISerializable.WriteTo(Asn1Type type, bool constructed, int tag)
		{
			Asn1Helper.ValidateType(Asn1Type.Sequence, type, constructed);
		}

		ISerializable ISerializable.CreateInstance(Asn1Type type, bool constructed, int tag)
		{
			switch (tag)
			{
				case 0x10000:
					m_labeledPrivateKey = new OctetString();
					return new TaggedNode(m_labeledPrivateKey, 0, Asn1Type.OctetString);

				default:
					return null;
			}
		}

		void ISerializable.Decode(byte[] data, int offset, int length)
		{
		}

		void ISerializable.Modified()
		{
		}

		void ISerializable.Accept(Asn1Writer writer)
		{
			writer.WriteRaw(new TaggedNode(m_labeledPrivateKey, 0, Asn1Type.OctetString));
		}
	}
}
