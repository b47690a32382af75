using System;
using System.Security.Cryptography;
using Rebex;
using Rebex.Security.Certificates;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// Represents a PKCS #10 request to generate certificate from public key, subject name and list of attributes provided.
	/// </summary>
	/// <remarks>
	/// The class stores certification request in Certification Request Syntax (CSR).
	/// </remarks>
	public class CertificationRequest : ISerializable
	{
		/// <summary>
		/// Tag 0 keeps the encoded request info. Modified parses these bytes into m_requestInfo and
		/// Validate hashes the same bytes, so the signature is checked over exactly what was
		/// parsed.
		/// </summary>
		private EncodedData m_certificationRequestInfo;
		private AlgorithmIdentifier m_signatureAlgorithm;
		private BitString m_signature;
		private CertificationRequestInfo m_requestInfo;
		private DistinguishedName m_subject;

		/// <summary>
		/// Initializes a new instance of the <see cref="CertificationRequest"/> class from the provided
		/// PKCS #10 certification request.
		/// </summary>
		/// <param name="request">The buffer containing the PKCS #10 certification request</param>
		/// <exception cref="ArgumentNullException"><paramref name="request"/> is <b>null</b>.</exception>
		/// <exception cref="ArgumentException"><paramref name="request"/> is empty.</exception>
		/// <exception cref="CryptographicException">Invalid certification request.</exception>
		public CertificationRequest(byte[] request)
		{
			if (request == null)
				throw new ArgumentNullException("request");

			if (request.Length == 0)
				throw new ArgumentException("No data.", "request");

			// A DER request starts with the SEQUENCE byte 0x30. Any other first byte is treated as
			// PEM text.
			if (request[0] != 0x30)
				request = ConvertPemToDer(request);

			Asn1Helper.Deserialize(this, request);
		}

		private static byte[] ConvertPemToDer(byte[] request)
		{
			for (int i = 0; i < request.Length; i++)
			{
				// Any byte of 0x7F or above rejects the input, so only 7-bit characters reach the
				// ASCII decoding.
				if (request[i] >= 0x7F)
					throw new CryptographicException("Invalid certification request format.");
			}

			string text = EncodingTools.ASCII.GetString(request, 0, request.Length);
			// Trailing zero bytes, such as padding from a fixed buffer, and surrounding whitespace
			// are removed before the markers are checked.
			text = text.TrimEnd('\0').Trim();
			// The NEW CERTIFICATE REQUEST header and footer are accepted by folding them into the
			// plain form.
			text = text.Replace("NEW CERTIFICATE REQUEST", "CERTIFICATE REQUEST");

			const string prefix = "-----BEGIN CERTIFICATE REQUEST-----";
			const string suffix = "-----END CERTIFICATE REQUEST-----";

			if (!text.StartsWith(prefix, StringComparison.Ordinal))
				throw new CryptographicException("Invalid certification request format.");

			if (!text.EndsWith(suffix, StringComparison.Ordinal))
				throw new CryptographicException("Invalid certification request format.");

			// Strips the 35-character header and the 33-character footer. Line breaks left in the
			// body are ignored by Convert.FromBase64String.
			text = text.Substring(prefix.Length, text.Length - prefix.Length - suffix.Length);
			try
			{
				return Convert.FromBase64String(text);
			}
			catch (FormatException e)
			{
				// A bad body is reported as CryptographicException, the same type used for the
				// other format errors.
				throw new CryptographicException("Invalid Base-64 encoding of a certification request.", e);
			}
		}

		/// <summary>
		/// Validates the request against the provided subject name.
		/// </summary>
		/// <param name="subject">The subject name.</param>
		/// <returns><b>true</b> if validation succeed; otherwise <b>false</b>.</returns>
		public bool Validate(DistinguishedName subject)
		{
			// A failed signature returns false, but an unsupported hash algorithm throws.
			SignatureHashAlgorithm signatureHashAlgorithm = m_signatureAlgorithm.GetSignatureHashAlgorithm();
			AlgorithmIdentifier hashAlgorithmIdendifier = AlgorithmIdentifier.GetInstance(signatureHashAlgorithm);
			HashingAlgorithm hashingAlgorithm = hashAlgorithmIdendifier.CreateHashingAlgorithm();
			if (hashingAlgorithm == null)
				throw new CryptographicException("Unsupported hash algorithm.");
			byte[] hash = hashingAlgorithm.ComputeHash(m_certificationRequestInfo.Data);

			using (AsymmetricKeyAlgorithm key = new AsymmetricKeyAlgorithm())
			{
				key.ImportKey(m_requestInfo.PublicKey);
				if (!key.VerifyHash(hash, signatureHashAlgorithm, m_signature.Data))
					return false;
			}

			// The subject is checked only after the signature holds. It is compared by the ordinal
			// equality of the two ToString forms.
			if (m_requestInfo.Subject.ToString() != subject.ToString())
				return false;

			return true;
		}

		/// <summary>
		/// Gets the public key of the requester.
		/// </summary>
		public PublicKeyInfo PublicKey
		{
			get { return m_requestInfo.PublicKey; }
		}

		/// <summary>
		/// Gets the public key of the requester.
		/// </summary>
		[System.Obsolete("This property is deprecated. Use PublicKey property instead.", false)]
		public SubjectPublicKeyInfo PublicKeyInfo
		{
			get { return m_requestInfo.PublicKey.GetSubjectPublicKeyInfo(); }
		}

		/// <summary>
		/// Gets the subject name of the requester.
		/// </summary>
		public DistinguishedName Subject
		{
			get { return m_subject; }
		}

		/// <summary>
		/// Gets the Subject alternative names.
		/// </summary>
		/// <returns>A string array of Subject alternative names if the extension is included in the request; otherwise <b>null</b>.</returns>
		public string[] GetAlternativeHostnames()
		{
			Rebex.Security.Certificates.CertificateExtension alternativeNameExtension = null;

			foreach (CryptographicAttributeNode attribute in m_requestInfo.Attributes)
			{
				// Looks for the attribute that carries a list of certificate extensions. Only its
				// first value is read, and attributes with no values are skipped.
				if (attribute.Oid.Value == "1.2.840.113549.1.9.14")
				{
					if (attribute.Values.Count == 0)
						continue;

					byte[] value = attribute.Values[0];
					CertificateExtensionCollection collection = new CertificateExtensionCollection(value);
					for (int i = 0; i < collection.Count; i++)
					{
						// The first extension with this identifier is taken and the search stops.
						if (collection[i].Oid == "2.5.29.17")
						{
							alternativeNameExtension = collection[i];
							break;
						}
					}

					if (alternativeNameExtension != null)
						break;
				}
			}

			// Returns null rather than an empty array when the extension is missing or holds no
			// DNS names. Names of other types are ignored.
			if (alternativeNameExtension == null)
				return null;

			SubjectAlternativeNameData alt = new SubjectAlternativeNameData();
			Asn1Helper.Deserialize(alt, alternativeNameExtension.Value);
			System.Collections.ArrayList hostnames = new System.Collections.ArrayList();
			foreach (string hostname in alt.GetNames(CertificateAlternativeNameType.Dns))
			{
				hostnames.Add(hostname);
			}
			if (hostnames.Count == 0)
				return null;
			return (string[])hostnames.ToArray(typeof(string));
		}

		/// <summary>
		/// Gets a <see cref="CryptographicAttributeCollection">collection</see> of attributes of the requester.
		/// </summary>
		public CryptographicAttributeCollection Attributes
		{
			get { return m_requestInfo.Attributes; }
		}

		#region ISerializable Members

		void ISerializable.WriteTo(Asn1Type type, bool constructed, int tag)
		{
			Asn1Helper.ValidateType(Asn1Type.Sequence, type, constructed);
		}

		ISerializable ISerializable.CreateInstance(Asn1Type type, bool constructed, int tag)
		{
			switch (tag)
			{
				case 0:
					m_certificationRequestInfo = new EncodedData();
					return m_certificationRequestInfo;

				case 1:
					m_signatureAlgorithm = new AlgorithmIdentifier();
					return m_signatureAlgorithm;

				case 2:
					m_signature = new BitString();
					return m_signature;

				default:
					return null;
			}
		}

		void ISerializable.Decode(byte[] data, int offset, int length)
		{
		}

		/// <summary>
		/// All three parts must exist before the request info is parsed. The subject is converted
		/// once here, so the Subject property just returns the stored value.
		/// </summary>
		void ISerializable.Modified()
		{
			if (m_certificationRequestInfo == null)
				throw new CryptographicException("Certificate request info not found in certification request.");

			if (m_signatureAlgorithm == null)
				throw new CryptographicException("Signature algorithm not found in certification request.");

			if (m_signature == null)
				throw new CryptographicException("Signature not found in certification request.");

			m_requestInfo = new CertificationRequestInfo();
			Asn1Helper.Deserialize(m_requestInfo, m_certificationRequestInfo.Data);

			m_subject = m_requestInfo.Subject.ToDistinguishedName();
		}

		void ISerializable.Accept(Asn1Writer writer)
		{
			writer.WriteRaw(m_certificationRequestInfo, m_signatureAlgorithm, m_signature);
		}

		#endregion
	}
}
