/*
 * Holds the six values of a DSA private key (version, p, q, g, y, x) and converts between three
 * forms. It can be built from SSH binary blobs read from two readers, from DSAParameters, or
 * through the SB callbacks, where LH hands out the field for each sequence position. OH writes the
 * same six fields back in that order, and HJ turns them into DSAParameters. QM pairs the OID in
 * GF.DF with p, q and g wrapped in an EF.
 */
using System;
using System.IO;
using System.Text;
using Rebex;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class AF : SB
	{
		private readonly GC version = new GC();

		private readonly GC prime = new GC();

		private readonly GC subprime = new GC();

		private readonly GC generator = new GC();

		private readonly GC publicKey = new GC();

		private readonly GC privateKey = new GC();

		private bool hasPrivateKey;

		public AF()
		{

		}

		/// <summary>
		/// The public reader must hold the name string followed by p, q, g and y, and the private
		/// reader must start with x; version is set to 0 here.
		/// </summary>
		internal AF(BinaryReader publicDsaB, BinaryReader privateDsaB)
		{
			byte[] type = ReadBlob(publicDsaB);
			if (type.Length != 7 || EncodingTools.ASCII.GetString(type, 0, type.Length) != "ssh-dss")
				throw new CryptographicException("Invalid DSA private key.");

			byte[] pBytes = ReadBlob(publicDsaB);
			byte[] qBytes = ReadBlob(publicDsaB);
			byte[] gBytes = ReadBlob(publicDsaB);
			byte[] yBytes = ReadBlob(publicDsaB);

			byte[] xBytes = ReadBlob(privateDsaB);

			version = new GC(0);
			prime = new GC(pBytes, false);
			subprime = new GC(qBytes, false);
			generator = new GC(gBytes, false);
			publicKey = new GC(yBytes, false);
			privateKey = new GC(xBytes, false);

		}

		internal AF(DSAParameters parameters)
		{
			version = new GC(0);
			prime = new GC(parameters.P, false);
			subprime = new GC(parameters.Q, false);
			generator = new GC(parameters.G, false);
			publicKey = new GC(parameters.Y, false);
			privateKey = new GC(parameters.X, false);
		}

		//RFC 4251  - The Secure Shell (SSH) Protocol Architecture
		//uint32        length of the string in bytes
		//byte[n1]      string data (where n1 = length)
		private static byte[] ReadBlob(BinaryReader br)
		{
			// The length prefix is big-endian, so on little-endian hosts the four bytes are
			// reversed before conversion; for example, 00 00 00 07 gives 7, and the next seven
			// bytes are returned.
			byte[] lengthBytes = br.ReadBytes(4);
			if (BitConverter.IsLittleEndian)
				Array.Reverse(lengthBytes, 0, lengthBytes.Length);
			int length = BitConverter.ToInt32(lengthBytes, 0);
			return br.ReadBytes(length);
		}

		public KC PM()
		{
			return new KC(privateKey.JI());
		}

		public AlgorithmIdentifier QM()
		{
			return new AlgorithmIdentifier(
				new ObjectIdentifier(GF.DF), 
				DC.U(new EF(prime, subprime, generator)));
		}

		void SB.KH(Asn1Type tag, bool constructed, int length)
		{
			BC.T(Asn1Type.Sequence, tag, constructed);
		}

		SB SB.LH(Asn1Type tag, bool constructed, int parentLength)
		{
			// parentLength is the element's position in the sequence. Reaching position 5 (x) is
			// what marks the key as private, and any position past 5 gets null.
			switch (parentLength)
			{
				case 0: return version;//version
				case 1: return prime;//p
				case 2: return subprime;//q
				case 3: return generator;//g
				case 4: return publicKey;//y
				case 5:
					hasPrivateKey = true;
					return privateKey;//x
				default: return null;
			}
		}

		void SB.MH(byte[] value, int offset, int length)
		{
		}

		void SB.NH()
		{
			// hasPrivateKey is set only at position 5, so a sequence with fewer than six elements
			// fails here.
			if (!hasPrivateKey)
				throw new CryptographicException("Invalid DssPrivateKey.");
		}

		public void OH(DC writer)
		{
			writer.L(new SB[] { version, prime, subprime, generator, publicKey, privateKey });
		}

		public DSAParameters HJ()
		{
			return new DSAParameters
			{
				P = GC.NI(prime.I),
				Q = GC.NI(subprime.I),
				G = GC.NI(generator.I),
				Y = GC.NI(publicKey.I),
				X = GC.NI(privateKey.I)
			};
		}

	}

}
