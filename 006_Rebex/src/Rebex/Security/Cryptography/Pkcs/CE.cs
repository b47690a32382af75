using System;
using System.Security.Cryptography;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	internal class CE
	{
		private readonly SignatureHashAlgorithm hashAlgorithm;

		private readonly ObjectIdentifier signatureOid;

		private readonly HashingAlgorithmId hashingAlgorithmId;

		private readonly KeyAlgorithm keyAlgorithm;

		private readonly Certificate certificate;

		private readonly AsymmetricKeyAlgorithm keyPair;

		/// <summary>
		/// DSA is accepted only with SHA-1, which has its own DSA OID; every other hash has a
		/// single OID that is used for all non-DSA key algorithms. An undefined enum value throws
		/// ArgumentException.
		/// </summary>
		private CE(SignatureHashAlgorithm signatureHashAlgorithm, KeyAlgorithm keyAlgorithm)
		{
			switch (signatureHashAlgorithm)
			{
			case SignatureHashAlgorithm.MD5:
				if (keyAlgorithm == KeyAlgorithm.DSA)
				{
					throw new CryptographicException("MD5 cannot be used with DSA.");
				}
				this.signatureOid = new ObjectIdentifier("1.2.840.113549.1.1.4");
				this.hashingAlgorithmId = HashingAlgorithmId.MD5;
				break;
			case SignatureHashAlgorithm.SHA1:
				if (keyAlgorithm == KeyAlgorithm.DSA)
				{
					this.signatureOid = new ObjectIdentifier("1.2.840.10040.4.3");
				}
				else
				{
					this.signatureOid = new ObjectIdentifier("1.2.840.113549.1.1.5");
				}
				this.hashingAlgorithmId = HashingAlgorithmId.SHA1;
				break;
			case SignatureHashAlgorithm.SHA256:
				if (keyAlgorithm == KeyAlgorithm.DSA)
				{
					throw new CryptographicException("SHA-256 cannot be used with DSA.");
				}
				this.signatureOid = new ObjectIdentifier("1.2.840.113549.1.1.11");
				this.hashingAlgorithmId = HashingAlgorithmId.SHA256;
				break;
			case SignatureHashAlgorithm.SHA384:
				if (keyAlgorithm == KeyAlgorithm.DSA)
				{
					throw new CryptographicException("SHA-384 cannot be used with DSA.");
				}
				this.signatureOid = new ObjectIdentifier("1.2.840.113549.1.1.12");
				this.hashingAlgorithmId = HashingAlgorithmId.SHA384;
				break;
			case SignatureHashAlgorithm.SHA512:
				if (keyAlgorithm == KeyAlgorithm.DSA)
				{
					throw new CryptographicException("SHA-512 cannot be used with DSA.");
				}
				this.signatureOid = new ObjectIdentifier("1.2.840.113549.1.1.13");
				this.hashingAlgorithmId = HashingAlgorithmId.SHA512;
				break;
			default:
				throw new ArgumentException("Unsupported signature hash algorithm.", "signatureHashAlgorithm");
			}
			this.keyAlgorithm = keyAlgorithm;
			this.hashAlgorithm = signatureHashAlgorithm;
		}

		/// <summary>
		/// The key algorithm is read from the certificate before the chained constructor runs.
		/// </summary>
		public CE(SignatureHashAlgorithm signatureHashAlgorithm, Certificate certificate) : this(signatureHashAlgorithm, certificate.KeyAlgorithm)
		{
			this.certificate = certificate;
		}

		/// <summary>
		/// Generates a new key of keySize for RSA or DSA. Any other key algorithm throws here,
		/// after the hash pairing has already been checked.
		/// </summary>
		public CE(SignatureHashAlgorithm signatureHashAlgorithm, KeyAlgorithm keyAlgorithm, int keySize) : this(signatureHashAlgorithm, keyAlgorithm)
		{
			this.keyPair = new AsymmetricKeyAlgorithm();
			AsymmetricKeyAlgorithmId keyAlgorithmId;
			switch (keyAlgorithm)
			{
			case KeyAlgorithm.RSA:
				keyAlgorithmId = AsymmetricKeyAlgorithmId.RSA;
				break;
			case KeyAlgorithm.DSA:
				keyAlgorithmId = AsymmetricKeyAlgorithmId.DSA;
				break;
			default:
				throw AB.WC("keyAlgorithm", keyAlgorithm, "Unsupported key algorithm.");
			}
			this.keyPair.GenerateKey(keyAlgorithmId, keySize);
		}

		public ObjectIdentifier I
		{
			get
			{
				return this.signatureOid;
			}
		}

		public KeyAlgorithm J
		{
			get
			{
				return this.keyAlgorithm;
			}
		}

		public PrivateKeyInfo L()
		{
			return this.keyPair.GetPrivateKey();
		}

		public PublicKeyInfo M()
		{
			return this.keyPair.GetPublicKey();
		}

		/// <summary>
		/// The certificate signs whenever one was supplied; otherwise the generated key pair signs.
		/// Only the certificate's SignHash receives the extra true argument.
		/// </summary>
		public byte[] N(byte[] data)
		{
			byte[] hash = HashingAlgorithm.ComputeHash(this.hashingAlgorithmId, data);
			if (this.certificate != null)
			{
				return this.certificate.SignHash(hash, this.hashAlgorithm, true);
			}
			return this.keyPair.SignHash(hash, this.hashAlgorithm);
		}
	}
}
