/*
 * Holds DSA domain parameters p, q and g, built from three GC values as AF.QM does, or filled
 * through LH by position. OH writes them in that order, and HJ returns them as DSAParameters with
 * Y and X left unset.
 */
using System;
using Rebex;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class EF : SB
	{
		private bool hasGenerator; // false 

		private readonly GC prime = new GC();

		private readonly GC subprime = new GC();

		private readonly GC generator = new GC();

		internal EF()
		{
		}

		internal EF(GC P, GC Q, GC G)
		{
			prime = P;
			subprime = Q;
			generator = G;
		}

		public DSAParameters HJ()
		{
			return new DSAParameters
			{
				P = GC.NI(prime.I),
				Q = GC.NI(subprime.I),
				G = GC.NI(generator.I)
			};
		}

		void SB.KH(Asn1Type tag, bool constructed, int length)
		{
			BC.T(Asn1Type.Sequence, tag, constructed);
		}

		SB SB.LH(Asn1Type tag, bool constructed, int parentLength)
		{
			switch (parentLength)
			{
				case 0: return prime;
				case 1: return subprime;
				case 2: 
					hasGenerator = true;
					return generator;
				default: return null;
			}
		}

		void SB.MH(byte[] value, int offset, int length)
		{
		}

		void SB.NH()
		{
			// Only position 2 (g) sets hasGenerator, so a sequence with fewer than three elements
			// fails here.
			if (!hasGenerator)
				throw new System.Security.Cryptography.CryptographicException("Invalid DssParms.");
		}

		public void OH(DC writer)
		{
			writer.L(new SB[] { prime, subprime, generator });
		}
	}
}
