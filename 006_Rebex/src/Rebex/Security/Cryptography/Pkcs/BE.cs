/*
 * Models RC2 parameters as an ASN.1 SEQUENCE of a version integer and an IV. The key-length
 * constructor maps 40, 64 and 128 to version codes 160, 120 and 58, and TK maps them back. The
 * parameterless constructor creates empty children, which LH hands out by index while parsing.
 */
using System;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class BE : SB
	{
		private readonly GC version;

		private readonly KC iv;

		public BE()
		{
			this.version = new GC();
			this.iv = new KC();
		}

		public BE(int keyLength, byte[] initializationVector)
		{
			int parameterVersion;
			switch (keyLength)
			{
			case 40:
				parameterVersion = 160;
				break;
			case 64:
				parameterVersion = 120;
				break;
			case 128:
				parameterVersion = 58;
				break;
			default:
				// Any other length is rejected, so TK can map back every version this constructor
				// produces.
				throw new CryptographicException("Invalid RC2 key length encountered.");
			}
			this.version = new GC(parameterVersion);
			this.iv = new KC(initializationVector, true);
		}

		public int TK
		{
			get
			{
				switch (this.version.KI())
				{
				case 58:
					return 128;
				case 120:
					return 64;
				case 160:
					return 40;
				default:
					throw new CryptographicException("Invalid RC2 key length encountered.");
				}
			}
		}

		public byte[] UK
		{
			get
			{
				return this.iv.I;
			}
		}

		void SB.KH(Asn1Type type, bool constructed, int index)
		{
			BC.T(Asn1Type.Sequence, type, constructed);
		}

		SB SB.LH(Asn1Type type, bool constructed, int index)
		{
			if (index == 0)
			{
				return this.version;
			}
			if (index == 1)
			{
				return this.iv;
			}
			// Elements after the second get no node.
			return null;
		}

		void SB.MH(byte[] buffer, int offset, int count)
		{
		}

		void SB.NH()
		{
		}

		void SB.OH(DC writer)
		{
			writer.H();
			writer.L(new SB[] { this.version, this.iv });
			writer.I();
		}
	}
}
