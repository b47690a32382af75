/*
 * Classifies DER private key bytes by their shape without decoding the values. As an SB, it keeps
 * the tags of the first four sequence elements and the element count, and returns null for every
 * child. RM then maps that shape to a PrivateKeyInfo.ZE value, a KeyAlgorithm and a password of
 * null or empty.
 */
using Rebex;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class BF : SB
	{
		private Asn1Type[] tags = new Asn1Type[4];

		private int count;

		public BF()
		{
		}

		public static bool RM(byte[] buf, int count, out PrivateKeyInfo.ZE output, out KeyAlgorithm algorithm, out string password)
		{
			BF pki = new BF();
			BC.Q(pki, buf, 0, count);
			password = null;
			algorithm = KeyAlgorithm.Unsupported;


			output = PrivateKeyInfo.ZE.A;
			// For example, three integers with six elements in total give ZE.B and DSA, and nine
			// or more elements give RSA. Other counts return false but still leave output as B and
			// password empty.
			if(pki.tags[0] == Asn1Type.Integer)
			{
				if(pki.count >= 3)
				{
					if(pki.tags[1] == Asn1Type.Integer)
					{
						if (pki.tags[2] != Asn1Type.Integer)
							return false;

						password = "";
						output = PrivateKeyInfo.ZE.B;
						if(pki.count == 6)
						{
							algorithm = KeyAlgorithm.DSA;
							return true;
						}
						else if (pki.count >= 9)
						{
							algorithm = KeyAlgorithm.RSA;
							return true;
						}
					}
					else if (pki.tags[2] == Asn1Type.OctetString)
					{
						output = PrivateKeyInfo.ZE.C;
						algorithm = KeyAlgorithm.Unsupported;
						return true;
					}
				}
			}
			else
			{
				if(pki.count == 2)
				{
					if(pki.tags[1] == Asn1Type.OctetString)
					{
						output = PrivateKeyInfo.ZE.D;
						algorithm = KeyAlgorithm.Unsupported;
						return true;
					}
					else if (pki.tags[1] == Asn1Type.BitString)
					{
						output = PrivateKeyInfo.ZE.A;
						algorithm = KeyAlgorithm.Unsupported;
						return true;
					}
				}
			}


			return false;
		}
		
		void SB.KH(Asn1Type tag, bool constructed, int length)
		{
			BC.T(Asn1Type.Sequence, tag, constructed);
		}

		SB SB.LH(Asn1Type tag, bool constructed, int parentLength)
		{
			// Each call overwrites count, so after the last element it equals the number of
			// elements seen; tags after the fourth are not stored.
			this.count = parentLength + 1;

			if (parentLength < 4)
				tags[parentLength] = tag;

			return null;
		}

		void SB.MH(byte[] value, int offset, int length)
		{
		}

		void SB.NH()
		{
		}

		public void OH(DC writer)
		{
		}
	}
}
