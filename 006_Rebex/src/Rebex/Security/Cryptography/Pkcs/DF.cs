/*
 * Holds an RSA public key as a modulus and an exponent, filled from RSAParameters or through LH,
 * which maps position 0 to the modulus and 1 to the exponent. OH writes them in that same order,
 * and SM converts them back.
 */
using System;
using Rebex;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class DF : SB
	{
		private bool hasExponent; // false 

		private readonly GC modulus = new GC();

		private readonly GC exponent = new GC();

		public DF()
		{
		}

		public DF(RSAParameters parameters)
		{
			modulus = new GC(parameters.Modulus, false);
			exponent = new GC(parameters.Exponent, false);
		}

		public RSAParameters SM()
		{
			return new RSAParameters
			{
				Modulus = GC.NI(modulus.I),
				Exponent = GC.NI(exponent.I)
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
				case 0: return modulus;
				case 1: 
					hasExponent = true;
					return exponent;
				default: return null;
			}
		}

		void SB.MH(byte[] value, int offset, int length)
		{
		}

		void SB.NH()
		{
			// Only position 1 sets hasExponent, so a sequence holding just a modulus fails here.
			if (!hasExponent)
				throw new System.Security.Cryptography.CryptographicException("Invalid RsaPublicKey.");
		}

		public void OH(DC writer)
		{
			writer.L(new SB[] { modulus, exponent });
		}
	}
}
