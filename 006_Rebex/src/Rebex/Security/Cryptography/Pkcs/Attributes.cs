/*
 * Two typed ASN.1 SET collections: one holds attribute values as byte arrays, the other holds
 * CryptographicAttributeNode entries. In each, the explicit LH creates an empty element, appends
 * it and returns it, so elements are stored in the order they are read. The public members add
 * typed indexing, adding and removal that reject null, lookup by OID and a typed CopyTo.
 */
using System;
using System.Collections;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	public class CryptographicAttributeValueCollection : CryptographicCollection, SB
	{
		internal CryptographicAttributeValueCollection() : base(Asn1Type.Set)
		{
		}

		SB SB.LH(Asn1Type type, bool constructed, int index)
		{
			SB value = new XB();
			XJ(value);
			return value;
		}

		public byte[] this[int index]
		{
			get
			{
				return ((XB)base[index]).I;
			}
		}

		public new void CopyTo(byte[][] array, int index)
		{
			base.CopyTo(array, index);
		}
	}
	public class CryptographicAttributeCollection : CryptographicCollection, SB
	{
		internal CryptographicAttributeCollection() : base(Asn1Type.Set)
		{
		}

		SB SB.LH(Asn1Type type, bool constructed, int index)
		{
			SB attribute = new CryptographicAttributeNode();
			XJ(attribute);
			return attribute;
		}

		public CryptographicAttributeNode this[int index]
		{
			get
			{
				return (CryptographicAttributeNode)base[index];
			}
			set
			{
				base[index] = value;
			}
		}

		/// <summary>
		/// Searches in collection order and returns the first node whose OID value exactly equals
		/// oid, or null if none matches. The enumerator is disposed in the finally block when it
		/// implements IDisposable.
		/// </summary>
		public CryptographicAttributeNode this[string oid]
		{
			get
			{
				if (oid == null)
				{
					throw new ArgumentNullException("oid");
				}
				IEnumerator enumerator = GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						CryptographicAttributeNode cryptographicAttributeNode = (CryptographicAttributeNode)enumerator.Current;
						if (cryptographicAttributeNode.Oid.Value == oid)
						{
							return cryptographicAttributeNode;
						}
					}
					return null;
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
		}

		public void Add(CryptographicAttributeNode attribute)
		{
			if (attribute == null)
			{
				throw new ArgumentNullException("attribute");
			}
			XJ(attribute);
		}

		public void Remove(CryptographicAttributeNode attribute)
		{
			if (attribute == null)
			{
				throw new ArgumentNullException("attribute");
			}
			base.YJ(attribute);
		}

		/// <summary>
		/// Removes every node with the given OID. After ZJ(i) the later elements shift down, so i--
		/// makes the loop check index i again. For A,B,B,C and oid B: i=1 removes the first B,
		/// index 1 is checked again, the second B is removed, and then C is reached.
		/// </summary>
		internal void YJ(string oid)
		{
			if (oid == null)
			{
				throw new ArgumentNullException("oid");
			}
			for (int i = 0; i < Count; i++)
			{
				if (this[i].Oid.Value == oid)
				{
					ZJ(i);
					i--;
				}
			}
		}

		public new void CopyTo(CryptographicAttributeNode[] array, int index)
		{
			base.CopyTo(array, index);
		}
	}
}
