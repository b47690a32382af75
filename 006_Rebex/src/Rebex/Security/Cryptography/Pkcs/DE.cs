/*
 * Represents a signed certificate as a SEQUENCE of the encoded to-be-signed data, the signature
 * algorithm and the signature. It is built either by signing new certificate fields with a CE
 * signer or by parsing bytes through BC.Q, which calls LH for each child and NH at the end. The
 * raw to-be-signed bytes are kept in tbsData, so FL hashes exactly the encoded form, while the
 * parsed EE supplies the field accessors.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class DE : SB
	{
		private XB tbsData;

		private AlgorithmIdentifier signatureAlgorithm;

		private MC signature;

		private EE tbsCertificate;

		/// <summary>
		/// The same AlgorithmIdentifier is passed to both the inner certificate and the outer
		/// field, so the check in NH still holds after the encoding is parsed again. DSA
		/// identifiers carry no parameters, while the others get new JC().JI(). The encoding is
		/// signed first and only then stored.
		/// </summary>
		internal DE(CE signer, DistinguishedName issuer, byte[] serialNumber, DistinguishedName subject, PublicKeyInfo publicKey, CertificateExtensionCollection extensions, DateTime notBefore, DateTime notAfter)
		{
			if (signer.J == KeyAlgorithm.DSA)
			{
				signatureAlgorithm = new AlgorithmIdentifier(signer.I);
			}
			else
			{
				signatureAlgorithm = new AlgorithmIdentifier(signer.I, new JC().JI());
			}
			tbsCertificate = new EE(issuer, serialNumber, subject, publicKey, signatureAlgorithm, new FE(notBefore, notAfter));
			foreach (CertificateExtension extension in extensions)
			{
				tbsCertificate.JK.Add(extension);
			}
			byte[] data = XK();
			byte[] data2 = signer.N(data);
			data2 = CryptoHelper.EncodeSignature(data2, signer.J);
			tbsData = new XB(data);
			signature = new MC(data2, 0);
		}

		public DE(byte[] data)
		{
			BC.Q(this, data);
		}

		internal byte[] XK()
		{
			MemoryStream memoryStream = new MemoryStream();
			DC dC = new DC(memoryStream);
			dC.H();
			dC.N(tbsCertificate);
			dC.I();
			dC.D();
			return memoryStream.ToArray();
		}

		public byte[] YK
		{
			get
			{
				return tbsCertificate.YK;
			}
		}

		public AlgorithmIdentifier ZK
		{
			get
			{
				return signatureAlgorithm;
			}
		}

		public DistinguishedName FK
		{
			get
			{
				return tbsCertificate.FK;
			}
		}

		public DistinguishedName AL
		{
			get
			{
				return tbsCertificate.AL;
			}
		}

		public AlgorithmIdentifier BL
		{
			get
			{
				return tbsCertificate.GL.KeyAlgorithm;
			}
		}

		public byte[] CL()
		{
			return tbsCertificate.GL.GetPublicKey();
		}

		public DateTime DL
		{
			get
			{
				return tbsCertificate.HL.DL;
			}
		}

		public DateTime EL
		{
			get
			{
				return tbsCertificate.HL.EL;
			}
		}

		public CertificateExtensionCollection JK
		{
			get
			{
				return tbsCertificate.JK;
			}
		}

		public byte[] FL()
		{
			// The hash algorithm comes from the outer signature algorithm; if PK cannot map the
			// identifier, a CertificateException naming its OID is thrown.
			HashingAlgorithm hashingAlgorithm = signatureAlgorithm.PK();
			if (hashingAlgorithm == null)
			{
				throw new CertificateException(string.Format("Unsupported hash algorithm ({0}).", signatureAlgorithm.Oid.Value));
			}
			return hashingAlgorithm.ComputeHash(tbsData.I);
		}

		public byte[] EK
		{
			get
			{
				return signature.I;
			}
		}

		void SB.KH(Asn1Type type, bool constructed, int index)
		{
			BC.T(Asn1Type.Sequence, type, constructed);
		}

		SB SB.LH(Asn1Type type, bool constructed, int index)
		{
			switch (index)
			{
			case 0:
				tbsData = new XB();
				return tbsData;
			case 1:
				signatureAlgorithm = new AlgorithmIdentifier();
				return signatureAlgorithm;
			case 2:
				signature = new MC();
				return signature;
			default:
				return null;
			}
		}

		void SB.MH(byte[] buffer, int offset, int count)
		{
		}

		/// <summary>
		/// Runs after all children are read. Each of the three must be present; tbsData is then
		/// parsed into EE, and the outer and inner algorithm identifiers must encode to equal
		/// bytes, otherwise a CryptographicException is thrown.
		/// </summary>
		void SB.NH()
		{
			if (tbsData == null)
			{
				throw new CryptographicException("TBSCertificate not found in certificate.");
			}
			if (signatureAlgorithm == null)
			{
				throw new CryptographicException("Signature algorithm not found in certificate.");
			}
			if (signature == null)
			{
				throw new CryptographicException("Signature not found in certificate.");
			}
			tbsCertificate = new EE();
			BC.Q(tbsCertificate, tbsData.I);
			byte[] outerAlgorithm = DC.U(signatureAlgorithm);
			byte[] innerAlgorithm = DC.U(tbsCertificate.EK);
			if (!GC.OI(outerAlgorithm, innerAlgorithm))
			{
				throw new CryptographicException("Signature algorithms do not match.");
			}
		}

		/// <summary>
		/// Writes the three children in the order they are read.
		/// </summary>
		void SB.OH(DC writer)
		{
			writer.L(new SB[] { tbsData, signatureAlgorithm, signature });
		}
	}
}
