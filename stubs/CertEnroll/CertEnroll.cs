// Stand-in for the Windows CertEnroll COM classes (CertEnroll.dll interop, CERTENROLLLib) that
// 003_ELLEDEXMonitorCloudManagementAzu's src/CERTENROLLLib lacks. Written from the callers in
// AzureConfiguration.CreateSelfSignedCertificate; the work is handed on to BouncyCastle.Cryptography.
// Compiled into 003 (see its csproj) because it uses the enums declared in src/CERTENROLLLib.
// No machine key store here: the key and the installed certificate stay in the objects.
namespace CERTENROLLLib {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using Org.BouncyCastle.Asn1;
	using Org.BouncyCastle.Asn1.X509;
	using Org.BouncyCastle.Crypto;
	using Org.BouncyCastle.Crypto.Generators;
	using Org.BouncyCastle.Crypto.Operators;
	using Org.BouncyCastle.Math;
	using Org.BouncyCastle.Pkcs;
	using Org.BouncyCastle.Security;
	using Org.BouncyCastle.X509;

	public enum X500NameFlags {
		XCN_CERT_NAME_STR_NONE = 0,
	}

	public enum X509PrivateKeyExportFlags {
		XCN_NCRYPT_ALLOW_PLAINTEXT_EXPORT_FLAG = 2,
	}

	public enum EncodingType {
		XCN_CRYPT_STRING_BASE64 = 1,
	}

	public class CX500DistinguishedName {
		internal X509Name Name;

		public void Encode(string strName, X500NameFlags NameFlags = X500NameFlags.XCN_CERT_NAME_STR_NONE) {
			Name = new X509Name(strName);
		}
	}

	public class CX509PrivateKey {
		internal AsymmetricCipherKeyPair KeyPair;

		public string ProviderName { get; set; }
		public bool MachineContext { get; set; }
		public int Length { get; set; }
		public X509KeySpec KeySpec { get; set; }
		public X509PrivateKeyExportFlags ExportPolicy { get; set; }

		public void Create() {
			var generator = new RsaKeyPairGenerator();
			generator.Init(new KeyGenerationParameters(new SecureRandom(), Length));
			KeyPair = generator.GenerateKeyPair();
		}
	}

	public class CObjectId {
		internal string Value;

		public void InitializeFromAlgorithmName(ObjectIdGroupId GroupId, ObjectIdPublicKeyFlags KeyFlags, AlgorithmFlags AlgFlags, string strAlgorithmName) {
			Value = DigestUtilities.GetObjectIdentifier(strAlgorithmName).Id;
		}

		public void InitializeFromValue(string strValue) {
			Value = strValue;
		}
	}

	public class CObjectIds : List<CObjectId> {
	}

	public class CX509Extension {
		internal DerObjectIdentifier Oid;
		internal Asn1Encodable Value;
	}

	public class CX509ExtensionEnhancedKeyUsage : CX509Extension {
		public void InitializeEncode(CObjectIds pValue) {
			Oid = X509Extensions.ExtendedKeyUsage;
			Value = new ExtendedKeyUsage(pValue.ConvertAll(o => new DerObjectIdentifier(o.Value)));
		}
	}

	public class CX509CertificateRequestCertificate {
		internal CX509PrivateKey PrivateKey;
		internal X509Certificate Certificate;

		public CX500DistinguishedName Subject { get; set; }
		public CX500DistinguishedName Issuer { get; set; }
		public DateTime NotBefore { get; set; }
		public DateTime NotAfter { get; set; }
		public CObjectId HashAlgorithm { get; set; }
		public List<CX509Extension> X509Extensions { get; } = new List<CX509Extension>();

		public void InitializeFromPrivateKey(X509CertificateEnrollmentContext Context, CX509PrivateKey pPrivateKey, string strTemplateName) {
			PrivateKey = pPrivateKey;
		}

		/// <summary>
		/// Signs the certificate with the request's own key (self-signed).
		/// </summary>
		public void Encode() {
			var generator = new X509V3CertificateGenerator();
			generator.SetSerialNumber(BigInteger.ValueOf(DateTime.UtcNow.Ticks));
			generator.SetSubjectDN(Subject.Name);
			generator.SetIssuerDN(Issuer.Name);
			generator.SetNotBefore(NotBefore.ToUniversalTime());
			generator.SetNotAfter(NotAfter.ToUniversalTime());
			generator.SetPublicKey(PrivateKey.KeyPair.Public);
			foreach (var extension in X509Extensions)
				generator.AddExtension(extension.Oid, false, extension.Value);
			string hash = DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(HashAlgorithm.Value)).Replace("-", "");
			Certificate = generator.Generate(new Asn1SignatureFactory(hash + "WITHRSA", PrivateKey.KeyPair.Private));
		}
	}

	public class CX509Enrollment {
		private CX509CertificateRequestCertificate request;
		private X509Certificate installed;

		public string CertificateFriendlyName { get; set; }

		public void InitializeFromRequest(CX509CertificateRequestCertificate pRequest) {
			request = pRequest;
		}

		public string CreateRequest(EncodingType Encoding) {
			return Convert.ToBase64String(request.Certificate.GetEncoded());
		}

		public void InstallResponse(InstallResponseRestrictionFlags Restrictions, string strResponse, EncodingType Encoding, string strPassword) {
			installed = new X509CertificateParser().ReadCertificate(Convert.FromBase64String(strResponse));
		}

		/// <summary>
		/// The installed certificate with the request's private key as PKCS#12, Base64 encoded.
		/// </summary>
		public string CreatePFX(string strPassword, PFXExportOptions ExportOptions, EncodingType Encoding) {
			var store = new Pkcs12StoreBuilder().Build();
			var entry = new X509CertificateEntry(installed);
			store.SetKeyEntry(CertificateFriendlyName, new AsymmetricKeyEntry(request.PrivateKey.KeyPair.Private), new[] { entry });
			using (var stream = new MemoryStream()) {
				store.Save(stream, strPassword.ToCharArray(), new SecureRandom());
				return Convert.ToBase64String(stream.ToArray());
			}
		}
	}
}
