/*
 * Pairs a digest algorithm identifier with a digest value, either given to the constructor or read
 * through LH, and OH writes the two in that order.
 */
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class FF : SB
	{
		private AlgorithmIdentifier digestAlgorithm;

		private KC digestValue;

		public FF()
		{
		}

		public FF(ObjectIdentifier oid, byte[] digest)
		{
			digestAlgorithm = new AlgorithmIdentifier(oid, new JC().JI());
			digestValue = new KC(digest, false);
		}

		/// <summary>
		/// TM and UM read the fields directly, so on an FF made with the empty constructor they
		/// need a completed parse first.
		/// </summary>
		public ObjectIdentifier TM
		{
			get { return digestAlgorithm.Oid; }
		}

		public byte[] UM
		{
			get { return digestValue.I; }
		}
		
		void SB.KH(Asn1Type tag, bool constructed, int length)
		{
			BC.T(Asn1Type.Sequence, tag, constructed);
		}

		SB SB.LH(Asn1Type tag, bool constructed, int parentLength)
		{
			// Each position gets a fresh object only when it is reached, so a field still null
			// after parsing means that element was absent, which NH then reports.
			switch (parentLength)
			{
				case 0: 
					digestAlgorithm = new AlgorithmIdentifier();
					return digestAlgorithm;
				case 1:
					digestValue = new KC();
					return digestValue;
				default: 
					return null;
			}
		}

		void SB.MH(byte[] value, int offset, int length)
		{
		}

		void SB.NH()
		{
			if (digestAlgorithm == null)
				throw new System.Security.Cryptography.CryptographicException("Digest algorithm not found in DigestInfo.");

			if (digestValue == null)
				throw new System.Security.Cryptography.CryptographicException("Digest not found in DigestInfo.");
		}

		public void OH(DC writer)
		{
			writer.L(new SB[] { digestAlgorithm, digestValue });
		}
	}
}
