/*
 * Keeps a sequence of object identifiers as OidNode entries in the base collection.
 */
using System.Security.Cryptography;
using Rebex;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class ObjectIdentifierSequence : CryptographicCollection, ISerializable
	{
		internal ObjectIdentifierSequence()
			: base(Asn1Type.Sequence)
		{
		}

		ISerializable ISerializable.CreateInstance(Asn1Type type, bool constructed, int tag)
		{
			// Every element, whatever its tag, is decoded as an OID and appended in the order
			// read.
			ISerializable node = new OidNode();
			InternalAdd(node);
			return node;
		}

		public ObjectIdentifier this[int index]
		{
			get
			{
				return ((OidNode)base[index]).ObjectIdentifier;
			}

			set
			{
				// The setter and Add reject null, so each stored node holds an identifier.
				if (value == null)
					throw new System.ArgumentNullException("value");
				base[index] = new OidNode(value);
			}
		}

		public void Add(ObjectIdentifier oid)
		{
			if (oid == null)
				throw new System.ArgumentNullException("oid");

			base.InternalAdd(new OidNode(oid));
		}
	}
}
