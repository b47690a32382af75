/*
 * Builds, parses and negotiates the SSH key-exchange and user-authentication packets. Each packet
 * type derives from SU: outgoing ones write themselves field by field in RC, and incoming ones
 * check the leading message-type byte against a GW value and throw SshException with
 * SX.ProtocolError on a mismatch. MW carries a whole KEXINIT offer. One constructor builds the
 * local offer from SshParameters, the other parses the peer's. The Use* methods then pair the two
 * offers and turn the agreed names into key-exchange, cipher, MAC and compression objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security;
using Rebex;
using Rebex.Net;
using Rebex.Helpers;
using Rebex.Security;
using Rebex.Security.Cryptography;

namespace Rebex.Net
{
	/// <summary>
	/// Offers KEX and encryption algorithms to the client.
	/// </summary>
	internal class MW : SU
	{
		/// <summary>
		/// Sixteen bytes filled by NV.H in the building constructor, or read straight from the
		/// packet when parsing; written back as the first field after the type byte.
		/// </summary>
		private byte[] m_cookie;
		/// <summary>
		/// The ten name-lists below are kept in KEXINIT wire order; the parsing constructor and RC
		/// both depend on that order.
		/// </summary>
		private string[] m_kexAlgorithms;
		private string[] m_hostKeyAlgorithms;
		private string[] m_encryptionAlgorithms;
		private string[] m_encryptionAlgorithmsServerToClient;
		private string[] m_macAlgorithms;
		private string[] m_macAlgorithmsServerToClient;
		private string[] m_compressionAlgorithms;
		private string[] m_compressionAlgorithmsServerToClient;
		private string[] m_languages;
		private string[] m_languagesServerToClient;
		/// <summary>
		/// Left false by the building constructor; only the parsing constructor can set it.
		/// </summary>
		private bool m_kexFirstPacketFollows;

		/// <summary>
		/// Builds the local offer by filtering fixed candidate lists through the bit flags in
		/// parameters; the first entry of each list is the most preferred.
		/// </summary>
		public MW(SshParameters parameters, string clientVersion)
		{
			m_cookie = new byte[16];
			Rebex.Helpers.NV.H(m_cookie, 0, m_cookie.Length);

			// supported key exchange algorithms and host key algorithms
			SshKeyExchangeAlgorithm algorithmKEX = parameters.KeyExchangeAlgorithms;
			SshEncryptionAlgorithm algorithmEncryption = parameters.EncryptionAlgorithms;

			// Used only as the sort order in the non-FIPS cipher branches, so there the order from
			// parameters wins over the literal lists below.
			string[] encryptionAlgorithms = parameters.GetEncryptionAlgorithms();

			bool useCbcWorkaround = false;
			// CBC and CTR are independent flags; together they pick one of four non-FIPS cipher
			// lists.
			bool useCbc = ((parameters.EncryptionModes & SshEncryptionMode.CBC) != 0);
			bool useCtr = ((parameters.EncryptionModes & SshEncryptionMode.CTR) != 0);

			// OpenSSH 4.x workaround
			if (useCtr && clientVersion.IndexOf("OpenSSH_4") >= 0)
			{
				// Only has an effect when CBC is also enabled; it then moves every CBC cipher
				// ahead of the CTR ones.
				useCbcWorkaround = true;
			}

			// The `as` cast gives null if SHA-256 cannot be created as a HashAlgorithm; in that
			// case group-exchange-sha256 is left out of the offer. The instance is only a probe
			// and is disposed straight away.
			using (System.Security.Cryptography.HashAlgorithm sha2 = CryptoHelper.CreateAlgorithm("SHA256") as System.Security.Cryptography.HashAlgorithm)
			{
				if (sha2 == null)
				{
					m_kexAlgorithms = LimitAlgorithms(
						algorithmKEX,
						new[] {
							"diffie-hellman-group-exchange-sha1",
							"diffie-hellman-group14-sha1",
							"diffie-hellman-group1-sha1"
						},
						new Enum[] {
							SshKeyExchangeAlgorithm.DiffieHellmanGroupExchangeSHA1,
							SshKeyExchangeAlgorithm.DiffieHellmanGroup14SHA1,
							SshKeyExchangeAlgorithm.DiffieHellmanGroup1SHA1
						}
					);
				}
				else 
				{
					m_kexAlgorithms = LimitAlgorithms(
					algorithmKEX,
					new[] {
					"diffie-hellman-group-exchange-sha256",
					"diffie-hellman-group-exchange-sha1",
					"diffie-hellman-group14-sha1",
					"diffie-hellman-group1-sha1"
				},
					new Enum[] {
					SshKeyExchangeAlgorithm.DiffieHellmanGroupExchangeSHA256,
					SshKeyExchangeAlgorithm.DiffieHellmanGroupExchangeSHA1,
					SshKeyExchangeAlgorithm.DiffieHellmanGroup14SHA1,
					SshKeyExchangeAlgorithm.DiffieHellmanGroup1SHA1
				}
					);
				}
			}

			// select host key algorithms according to the preferred algorithm
			if (parameters.PreferredHostKeyAlgorithm != SshHostKeyAlgorithm.RSA)
			{
				// Any preference other than RSA, including None, puts ssh-dss first.
				m_hostKeyAlgorithms = LimitAlgorithms(
					parameters.HostKeyAlgorithms,
					new[] { 
						"ssh-dss",
						"ssh-rsa",

					},
					new Enum[] { 
						SshHostKeyAlgorithm.DSS,
						SshHostKeyAlgorithm.RSA,
					}
				);
			}
			else
			{
				m_hostKeyAlgorithms = LimitAlgorithms(
					parameters.HostKeyAlgorithms,
					new[] {
						"ssh-rsa",
						"ssh-dss"

						},
					new Enum[] {
						SshHostKeyAlgorithm.RSA,
						SshHostKeyAlgorithm.DSS,

					}
				);
			}


			// algorithms for non-FIPS environment

			if (CryptoHelper.UseFipsAlgorithmsOnly == false)
			{
				// Branch order matters: the workaround test must come before the plain CTR-and-CBC
				// test, because both need CTR and CBC to be set.
				if (useCtr && useCbc && useCbcWorkaround)
				{
					m_encryptionAlgorithms = LimitAlgorithms(
						algorithmEncryption,
						new[] {
							"aes256-cbc",
							"aes192-cbc",
							"aes128-cbc",
							"3des-cbc",
							"twofish256-cbc",
							"twofish192-cbc",
							"twofish128-cbc",
							"twofish-cbc",
							"blowfish-cbc",
							"arcfour256",
							"arcfour128",
							"arcfour",
							"aes256-ctr",
							"aes192-ctr",
							"aes128-ctr",
							"3des-ctr",
							"twofish256-ctr",
							"twofish192-ctr",
							"twofish128-ctr",
							"blowfish-ctr",
						},
						new Enum[]{
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.TripleDES,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Blowfish,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.TripleDES,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Blowfish,
					},
						encryptionAlgorithms
					);
				}
				else if (useCtr && useCbc)
				{
					// With both modes enabled, each cipher family lists its CTR variants before
					// its CBC ones.
					m_encryptionAlgorithms = LimitAlgorithms(
						algorithmEncryption,
						new[] {
							"aes256-ctr",
							"aes192-ctr",
							"aes128-ctr",
							"aes256-cbc",
							"aes192-cbc",
							"aes128-cbc",
							"3des-ctr",
							"3des-cbc",
							"twofish256-ctr",
							"twofish192-ctr",
							"twofish128-ctr",
							"twofish256-cbc",
							"twofish192-cbc",
							"twofish128-cbc",
							"twofish-cbc",
							"blowfish-ctr",
							"blowfish-cbc",
							"arcfour256",
							"arcfour128",
							"arcfour"
						},
						new Enum[] {
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.TripleDES,
							SshEncryptionAlgorithm.TripleDES,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Blowfish,
							SshEncryptionAlgorithm.Blowfish,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4

						},
						encryptionAlgorithms
					);
				}
				else if (useCbc)
				{
					m_encryptionAlgorithms = LimitAlgorithms(
						algorithmEncryption,
						new[] {
							"aes256-cbc",
							"aes192-cbc",
							"aes128-cbc",
							"3des-cbc",
							"twofish256-cbc",
							"twofish192-cbc",
							"twofish128-cbc",
							"twofish-cbc",
							"blowfish-cbc",
							"arcfour256",
							"arcfour128",
							"arcfour",
						},
						new Enum[] {
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.TripleDES,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Blowfish,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4,
						},
						encryptionAlgorithms
					);
				}
				else if (useCtr)
				{
					m_encryptionAlgorithms = LimitAlgorithms(
						algorithmEncryption,
						new[] {
							"aes256-ctr",
							"aes192-ctr",
							"aes128-ctr",
							"3des-ctr",
							"twofish256-ctr",
							"twofish192-ctr",
							"twofish128-ctr",
							"blowfish-ctr",
							"arcfour256",
							"arcfour128",
							"arcfour",
						},
						new Enum[] {
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.TripleDES,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Twofish,
							SshEncryptionAlgorithm.Blowfish,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4,
						},
						encryptionAlgorithms
					);
				}
				else
				{
					// With neither mode enabled, only the arcfour stream ciphers can pass.
					m_encryptionAlgorithms = LimitAlgorithms(
						algorithmEncryption,
						new[] {
							"arcfour256",
							"arcfour128",
							"arcfour",
						},
						new Enum[] {
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4,
							SshEncryptionAlgorithm.RC4,
						},
						encryptionAlgorithms
					);
				}
			}

			// algorithms for FIPS environment

			else
			{
				// In FIPS mode only CBC ciphers are offered, and no sort order is passed, so the
				// literal order is kept.
				if (useCbc)
				{
					if (!SymmetricKeyAlgorithm.IsSupported(SymmetricKeyAlgorithmId.AES))
					{
						// If AES is not supported, only 3des-cbc can remain, and even that needs
						// the TripleDES flag.
						m_encryptionAlgorithms = LimitAlgorithms(
							algorithmEncryption,
							new[] {
								"3des-cbc",
							},
							new Enum[] {
								SshEncryptionAlgorithm.TripleDES,
							}
						);
					}
					else
					{
						m_encryptionAlgorithms = LimitAlgorithms(
						algorithmEncryption,
						new[] {
							"aes256-cbc",
							"aes192-cbc",
							"aes128-cbc",
							"3des-cbc",
						},
						new Enum[] {
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.AES,
							SshEncryptionAlgorithm.TripleDES,
						}
					);
					}
				}
				else
				{
					// With CBC disabled in FIPS mode the cipher list is empty, so
					// UseEncryptionAlgorithm finds no match against any peer.
					m_encryptionAlgorithms = new string[] { };
				}


			}

			// The -96 names map to the same flag as their full names, so one flag enables both
			// forms.
			if (CryptoHelper.UseFipsAlgorithmsOnly == false)
			{
				m_macAlgorithms = LimitAlgorithms(
					parameters.MacAlgorithms,
					new[] {
						"hmac-sha1",
						"hmac-md5",
						"hmac-sha2-256",
						"hmac-sha2-512",
						"hmac-sha1-96",
						"hmac-md5-96",
					},
					new Enum[] {
						SshMacAlgorithm.SHA1,
						SshMacAlgorithm.MD5,
						SshMacAlgorithm.SHA256,
						SshMacAlgorithm.SHA512,
						SshMacAlgorithm.SHA1,
						SshMacAlgorithm.MD5,
					}
				);
			}
			else
			{
				// FIPS mode drops both MD5 entries.
				m_macAlgorithms = LimitAlgorithms(
				   parameters.MacAlgorithms,
				   new[] {
						"hmac-sha1",
						"hmac-sha2-256",
						"hmac-sha2-512",
						"hmac-sha1-96"
					},
				   new Enum[] {
							SshMacAlgorithm.SHA1,
							SshMacAlgorithm.SHA256,
							SshMacAlgorithm.SHA512,
							SshMacAlgorithm.SHA1
						}
				   );
			}



			// Compression algorithms

			if (parameters.Compression == false)
			{
				// All three methods are always offered; the Compression setting only decides
				// whether "none" comes first or last.
				m_compressionAlgorithms = new[] { "none", "zlib", "zlib@openssh.com" };
			}
			else
			{
				m_compressionAlgorithms = new[] { "zlib", "zlib@openssh.com", "none" };
			}

			m_languages = new string[] { };


			// Both directions share the same array instances as the client-to-server lists.
			m_encryptionAlgorithmsServerToClient = m_encryptionAlgorithms;
			m_macAlgorithmsServerToClient = m_macAlgorithms;
			m_compressionAlgorithmsServerToClient = m_compressionAlgorithms;
			m_languagesServerToClient = m_languages;
		}

		/// <summary>
		/// Constructs <b>MW</b> from data.
		/// </summary>
		public MW(byte[] buffer, int offset, int count, Encoding enc)
		{
			// Parses a peer's KEXINIT payload.
			QU reader = new QU(buffer, offset, count, enc);
			byte b = reader.N();
			// Checks the first byte before anything else is read.
			if (b != (byte)GW.KexInit)
			{
				throw new SshException(
					SX.ProtocolError,
					string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unexpected packet {0}.", b)
				);
			}

			// read data from buffer
			m_cookie = reader.T(16);
			// The fields are filled in the same order RC writes them, so any change here must be
			// mirrored there.
			m_kexAlgorithms = reader.W();
			m_hostKeyAlgorithms = reader.W();
			m_encryptionAlgorithms = reader.W();
			m_encryptionAlgorithmsServerToClient = reader.W();
			m_macAlgorithms = reader.W();
			m_macAlgorithmsServerToClient = reader.W();
			m_compressionAlgorithms = reader.W();
			m_compressionAlgorithmsServerToClient = reader.W();
			m_languages = reader.W();
			m_languagesServerToClient = reader.W();
			m_kexFirstPacketFollows = reader.O();
			// The trailing reserved value is read only to move past it and is not kept.
			uint reserved = reader.Q();

		}


		public bool KexFirstPacketFollows
		{
			get { return m_kexFirstPacketFollows; }
		}

		/// <summary>
		/// Determines whether client and server have at least one algorithm in common.
		/// </summary>
		public bool IsCompatibleWith(MW other)
		{
			// check key exchange algorithm
			if (this.m_kexAlgorithms.Length == 0 || other.m_kexAlgorithms.Length == 0)
				return false;

			if (this.m_hostKeyAlgorithms.Length == 0 || other.m_hostKeyAlgorithms.Length == 0)
				return false;

			// Only the first kex name and the first host key name are compared, so offers that
			// share other algorithms still return false; an empty list on either side also gives
			// false.
			if (this.m_kexAlgorithms[0] != other.m_kexAlgorithms[0])
				return false;

			if (this.m_hostKeyAlgorithms[0] != other.m_hostKeyAlgorithms[0])
				return false;

			return true;
		}

		/// <summary>
		/// Walks the first list in order and, for each entry, scans the second list, so the first
		/// list's preference decides. Example: first list ["aes128-ctr","aes256-cbc"] and second
		/// ["aes256-cbc","aes128-ctr"] give "aes128-ctr". Returns null if nothing matches or either
		/// list is empty.
		/// </summary>
		private static string UseAlgorithm(string[] clientAlgorithms, string[] serverAlgorithms)
		{
			for (int i = 0; i < clientAlgorithms.Length; i++)
			{
				for (int j = 0; j < serverAlgorithms.Length; j++)
				{
					if (clientAlgorithms[i] == serverAlgorithms[j])
					{
						return serverAlgorithms[j];
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Pairs the peer's offer with this one and creates a WX or XX for the chosen method. It
		/// returns null, with the out values set to None or null, when no kex or host key name
		/// matches or the kex name is unknown.
		/// </summary>
		public VX UseKeyExchangeAlgorithm(MW theirOffer, out SshKeyExchangeAlgorithm kexAlgorithm, out SshHostKeyAlgorithm hostKeyAlgorithm, out IHashTransform hashAlgorithm)
		{
			// The peer's list is passed first, so its preference order decides.
			string kexName = UseAlgorithm(theirOffer.m_kexAlgorithms, this.m_kexAlgorithms);
			string hostKeyName = UseAlgorithm(theirOffer.m_hostKeyAlgorithms, this.m_hostKeyAlgorithms);

			if (kexName == null || hostKeyName == null)
			{
				kexAlgorithm = SshKeyExchangeAlgorithm.None;
				hostKeyAlgorithm = SshHostKeyAlgorithm.None;
				hashAlgorithm = null;
				return null;
			}

			// A shared host key name other than ssh-rsa or ssh-dss throws instead of returning
			// null.
			switch (hostKeyName)
			{
				case "ssh-rsa": hostKeyAlgorithm = SshHostKeyAlgorithm.RSA; break;
				case "ssh-dss": hostKeyAlgorithm = SshHostKeyAlgorithm.DSS; break;
				default: throw new NotSupportedException();
			}

			// dh group for fixed group dh
			HashingAlgorithmId id = HashingAlgorithmId.SHA1;
			// Stays 0 for the group-exchange names and is only set for the fixed-group names; the
			// check further down uses 0 to choose WX over XX.
			int group = 0;

			switch (kexName)
			{
				case "diffie-hellman-group1-sha1": kexAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanGroup1SHA1; group = 2; break;
				case "diffie-hellman-group14-sha1": kexAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanGroup14SHA1; group = 14; break;
				case "diffie-hellman-group-exchange-sha1": kexAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanGroupExchangeSHA1; break;
				// This is the only case that changes the hash from the SHA1 default.
				case "diffie-hellman-group-exchange-sha256":
					kexAlgorithm = SshKeyExchangeAlgorithm.DiffieHellmanGroupExchangeSHA256;
					// for security reasons, we enforce SHA-256 when SHA-256 has beem negotiated
					id = HashingAlgorithmId.SHA256;
					break;
				// The host key out value was already set above, so only the other two outputs need
				// setting here.
				default:
					kexAlgorithm = SshKeyExchangeAlgorithm.None;
					hashAlgorithm = null;
					return null;
			}

			// create hash algorithm
			hashAlgorithm = new HashingAlgorithm(id).CreateTransform();


			// create key exchange algoritm

			if (group == 0)
			{
				// DH group provided in SSH
				return new WX(hostKeyName, hashAlgorithm);
			}
			else
			{
				// fixed DH group
				return new XX(group, hostKeyName);
			}
		}

		/// <summary>
		/// Picks from the client-to-server cipher lists with the peer's order first, and builds a
		/// DV with true even when no name matched. The result is null when the DV's J is null.
		/// </summary>
		public Rebex.Security.Cryptography.DV UseEncryptionAlgorithm(MW theirOffer)
		{
			string name = UseAlgorithm(theirOffer.m_encryptionAlgorithms, this.m_encryptionAlgorithms);
			Rebex.Security.Cryptography.DV algorithm = new Rebex.Security.Cryptography.DV(name, true);
			return algorithm.J != null ? algorithm : null;
		}


		public Rebex.Security.Cryptography.DV UseDecryptionAlgorithm(MW theirOffer)
		{
			// Same as UseEncryptionAlgorithm, but over the server-to-client lists and with false
			// passed to DV.
			string name = UseAlgorithm(theirOffer.m_encryptionAlgorithmsServerToClient, this.m_encryptionAlgorithmsServerToClient);
			Rebex.Security.Cryptography.DV algorithm = new Rebex.Security.Cryptography.DV(name, false);
			return algorithm.J != null ? algorithm : null;
		}

		/// <summary>
		/// Uses the client-to-server MAC lists.
		/// </summary>
		public Rebex.Security.Cryptography.BV UseVerifyingAlgorithm(MW theirOffer)
		{
			string name = UseAlgorithm(theirOffer.m_macAlgorithms, this.m_macAlgorithms);
			return GetMacByName(name);
		}

		/// <summary>
		/// Uses the server-to-client MAC lists.
		/// </summary>
		public Rebex.Security.Cryptography.BV UseSigningAlgorithm(MW theirOffer)
		{
			string name = UseAlgorithm(theirOffer.m_macAlgorithmsServerToClient, this.m_macAlgorithmsServerToClient);
			return GetMacByName(name);
		}


		/// <summary>
		/// A null result means no compression, whether "none" was agreed or nothing matched.
		/// </summary>
		public string UseCompressionAlgorithm(MW theirOffer)
		{
			string name = UseAlgorithm(theirOffer.m_compressionAlgorithms, this.m_compressionAlgorithms);
			return GetCompressionByName(name);
		}

		public string UseDecompressionAlgorithm(MW theirOffer)
		{
			string name = UseAlgorithm(theirOffer.m_compressionAlgorithmsServerToClient, this.m_compressionAlgorithmsServerToClient);
			return GetCompressionByName(name);
		}


		/// <summary>
		/// Passes through only the two zlib names; "none", null and any unknown name become null.
		/// </summary>
		private static string GetCompressionByName(string name)
		{
			switch (name)
			{
				case "zlib":
				case "zlib@openssh.com":
					return name;
				default:
					return null;
			}
		}
		
		/// <summary>
		/// The -96 variants differ from their full forms only in the last argument, 12 instead of
		/// the hash size; for example, hmac-sha1 passes 20, 20 and hmac-sha1-96 passes 20, 12.
		/// </summary>
		private static Rebex.Security.Cryptography.BV GetMacByName(string name)
		{
			switch (name)
			{
				case "hmac-md5": return new Rebex.Security.Cryptography.BV(name, HashingAlgorithmId.MD5, SshMacAlgorithm.MD5, 16, 16);
				case "hmac-md5-96": return new Rebex.Security.Cryptography.BV(name, HashingAlgorithmId.MD5, SshMacAlgorithm.MD5, 16, 12);
				case "hmac-sha1": return new Rebex.Security.Cryptography.BV(name, HashingAlgorithmId.SHA1, SshMacAlgorithm.SHA1, 20, 20);
				case "hmac-sha1-96": return new Rebex.Security.Cryptography.BV(name, HashingAlgorithmId.SHA1, SshMacAlgorithm.SHA1, 20, 12);
				case "hmac-sha2-256": return new Rebex.Security.Cryptography.BV(name, HashingAlgorithmId.SHA256, SshMacAlgorithm.SHA256, 32, 32);
				case "hmac-sha2-512": return new Rebex.Security.Cryptography.BV(name, HashingAlgorithmId.SHA512, SshMacAlgorithm.SHA512, 64, 64);
				default: return null;
			}
		}

		/// <summary>
		/// Writes the offer in the same field order the parsing constructor reads it.
		/// </summary>
		public override void RC(RU writer)
		{
			// write seed data into buffer
			SU.RC(writer, (byte)GW.KexInit);
			SU.RC(writer, m_cookie, true);
			SU.RC(writer, m_kexAlgorithms);
			SU.RC(writer, m_hostKeyAlgorithms);
			SU.RC(writer, m_encryptionAlgorithms);
			SU.RC(writer, m_encryptionAlgorithmsServerToClient);
			SU.RC(writer, m_macAlgorithms);
			SU.RC(writer, m_macAlgorithmsServerToClient);
			SU.RC(writer, m_compressionAlgorithms);
			SU.RC(writer, m_compressionAlgorithmsServerToClient);
			SU.RC(writer, m_languages);
			SU.RC(writer, m_languagesServerToClient);
			// The reserved field is always written as zero.
			SU.RC(writer, m_kexFirstPacketFollows);
			SU.RC(writer, (uint)0);
		}

		/// <summary>
		/// Limits the selection of algorithms to the given set; algorithms are sorted according to the given set of algorithm enumeration.
		/// </summary>
		private static string[] LimitAlgorithms(Enum limitTo, string[] names, Enum[] algorithms, string[] defaultSortOrder = null)
		{
			// names and algorithms are parallel arrays, entry i of one describing entry i of the
			// other, so a length mismatch is rejected at once.
			if (names.Length != algorithms.Length)
				throw new ArgumentException(string.Format("Array length mismatch ({0}).",string.Join(",", names)));

			// Without an explicit order the literal list order is used, and the shortcut below
			// skips the lookups.
			if (defaultSortOrder == null)
				defaultSortOrder = names;

			List<string> result = new List<string>();
			for (int i = 0; i < defaultSortOrder.Length; i++)
			{
				int index;
				// The reference comparison is true only when no sort order was passed.
				if (defaultSortOrder == names)
				{
					// shortcut: sorting is default
					index = i;
				}
				else
				{
					string sortedName = defaultSortOrder[i];
					// Names in the sort order but not in names are skipped, and so are repeats.
					// Names missing from the sort order never appear, even if their flag is set.
					index = Array.IndexOf(names, sortedName);

					// item not found
					if (index < 0)
						continue;

					// duplicate item
					if (result.Contains(sortedName))
						continue;
				}


				// Keeps a name when its enum's bits overlap limitTo. Example: with limitTo =
				// AES|RC4, "aes128-cbc" (AES) and "arcfour" (RC4) stay, while "3des-cbc"
				// (TripleDES) is dropped.
				if ((Convert.ToInt64(algorithms[index], System.Globalization.CultureInfo.InvariantCulture) & Convert.ToInt64(limitTo, System.Globalization.CultureInfo.InvariantCulture)) != 0)
				{
					result.Add(names[index]);
				}
			}
			return result.ToArray();
		}
	}

	/// <summary>
	/// Signals that the newly negotiated keys are in use.
	/// </summary>
	internal class NW : SU
	{
		/// <summary>
		/// NEWKEYS carries no fields beyond its type byte.
		/// </summary>
		public NW()
		{
		}

		/// <summary>
		/// Parses an incoming NEWKEYS and validates only its type byte.
		/// </summary>
		public NW(byte[] buffer, int offset, int count, Encoding enc)
		{
			QU reader = new QU(buffer, offset, count, enc);

			byte b = reader.N();
			if (b != (byte)GW.NewKeys)
			{
				throw new SshException(
					SX.ProtocolError,
					string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unexpected packet {0}.", b)
				);
			}
		}

		/// <summary>
		/// Writes the single type byte.
		/// </summary>
		public override void RC(RU writer)
		{
			// write seed data into buffer
			SU.RC(writer, (byte)GW.NewKeys);
		}
	}

	/// <summary>
	/// Client -> Server: Sends the public key for Diffie-Hellman key exchange.
	/// </summary>
	internal class OW : SU
	{
		private byte[] m_e;

		/// <summary>
		/// Keeps the given array itself for e, with no copy, and writes it as a KexDhInit packet.
		/// </summary>
		public OW(byte[] e)
		{
			this.m_e = e;
		}

		public override void RC(RU writer)
		{
			// write seed data into buffer
			SU.RC(writer, (byte)GW.KexDhInit);
			SU.RC(writer, this.m_e, false);
		}

		/// <summary>
		/// Exposed so QW can write the same value under a different message type.
		/// </summary>
		protected byte[] E
		{
			get { return this.m_e; }
		}
	}

	/// <summary>
	/// Server->Client: Sends the public and host keys for Diffie-Hellman key exchange.
	/// </summary>
	internal class PW : SU
	{
		private byte[] m_keyBytes;
		private byte[] m_fBytes;
		private byte[] m_signatureBytes;

		/// <summary>
		/// Reads the key blob, f and the signature, in that order, after checking for the expected
		/// type; derived classes choose that type.
		/// </summary>
		protected PW(byte[] buffer, int offset, int count, GW expectedPacket, Encoding enc)
		{
			QU reader = new QU(buffer, offset, count, enc);
			byte b = reader.N();
			if (b != (byte)expectedPacket)
			{
				throw new SshException(
					SX.ProtocolError,
					string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unexpected packet {0}.", b)
				);
			}

			// read data from buffer
			this.m_keyBytes = reader.T();
			this.m_fBytes = reader.T();
			this.m_signatureBytes = reader.T();
		}

		/// <summary>
		/// Expects KexDhReply; UW reuses the same layout with KexDhGexReply.
		/// </summary>
		public PW(byte[] buffer, int offset, int count, Encoding enc)
			: this(buffer, offset, count, GW.KexDhReply, enc)
		{
		}



		public byte[] F
		{
			get { return this.m_fBytes; }
		}

		/// <summary>
		/// Usually returns the stored signature as-is. A bare 40-byte signature paired with an
		/// ssh-dss key is instead re-wrapped as the key type string followed by those bytes, so
		/// callers get the same layout as with a typed signature.
		/// </summary>
		public byte[] S
		{
			get
			{
				// some servers do not specify the format of signature in the dsa case (but specify in the key)
				if (this.m_signatureBytes.Length == 40)
				{
					// Only the leading key type string of the key blob is read.
					QU reader = new QU(m_keyBytes, 0, m_keyBytes.Length, EncodingTools.ASCII);
					string keyType = reader.V();
					if (keyType == "ssh-dss")
					{
						// A new array is built on every access; nothing is cached.
						RU writer = new RU(EncodingTools.ASCII);
						SU.RC(writer, keyType);
						SU.RC(writer, m_signatureBytes, false);
						return writer.ToArray();
					}
				}

				return this.m_signatureBytes;
			}
		}

		public byte[] K
		{
			get { return this.m_keyBytes; }
		}
	}


	/// <summary>
	/// Client -> Server: Sends the public key for Diffie-Hellman key exchange.
	/// </summary>
	internal class QW : OW
	{
		/// <summary>
		/// Same payload as OW, but the type byte is KexDhGexInit.
		/// </summary>
		public QW(byte[] e) : base(e) { }

		public override void RC(RU writer)
		{
			// write seed data into buffer
			SU.RC(writer, (byte)GW.KexDhGexInit);

			byte[] e = this.E;
			SU.RC(writer, e, false);
		}
	}


	/// <summary>
	/// Client->Server: Sends min, pre and max length of the Diffie-Hellman group.
	/// </summary>
	internal class RW : SU
	{
		private readonly int m_min;
		private readonly int m_pre;
		private readonly int m_max;

		/// <summary>
		/// Holds the minimum, preferred and maximum group sizes for a KexDhGexRequest.
		/// </summary>
		public RW(int min, int pre, int max)
		{
			this.m_min = min;
			this.m_pre = pre;
			this.m_max = max;
		}

		public override void RC(RU writer)
		{
			SU.RC(writer, (byte)GW.KexDhGexRequest);
			// The ints are cast to uint, so a negative value wraps; for example, -1 is written as
			// 4294967295.
			SU.RC(writer, (uint)m_min);
			SU.RC(writer, (uint)m_pre);
			SU.RC(writer, (uint)m_max);
		}
	}



	/// <summary>
	/// Client->Server: Sends the preferred length of the Diffie-Hellman group.
	/// </summary>
	internal class SW : SU
	{

		private readonly int m_pre;

		/// <summary>
		/// Holds a single preferred size, written after a KexDhInit type byte.
		/// </summary>
		public SW(int pre)
		{
			this.m_pre = pre;
		}

		public override void RC(RU writer)
		{
			SU.RC(writer, (byte)GW.KexDhInit);
			SU.RC(writer, (uint)m_pre);
		}
	}


	/// <summary>
	/// Server->Client: Sends dh parameter (generator and prime).
	/// </summary>
	internal class TW : SU
	{
		readonly byte[] m_prime;
		readonly byte[] m_generator;

		/// <summary>
		/// Accepts only KexDhReply as the type byte, then reads the prime and then the generator.
		/// </summary>
		public TW(byte[] buffer, int offset, int count, Encoding enc)
		{

			QU reader = new QU(buffer, offset, count, enc);
			byte b = reader.N();
			if (b != (byte)GW.KexDhReply)
			{
				throw new SshException(
					SX.ProtocolError,
					string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unexpected packet {0}.", b)
				);
			}

			// read data from buffer
			m_prime = reader.T();
			m_generator = reader.T();
		}

		/// <summary>
		/// Gets Dh prime. 
		/// </summary>
		public byte[] P
		{
			get { return m_prime; }
		}

		/// <summary>
		/// Gets Dh generator. 
		/// </summary>
		public byte[] G
		{
			get { return m_generator; }
		}
	}

	/// <summary>
	/// Server->Client: Sends the public and host keys for Diffie-Hellman key exchange.
	/// </summary>
	internal class UW : PW
	{
		/// <summary>
		/// Parses the same key, f and signature layout as PW under the KexDhGexReply type.
		/// </summary>
		public UW(byte[] buffer, int offset, int count, Encoding enc)
			: base(buffer, offset, count, GW.KexDhGexReply, enc)
		{
		}
	}

	/// <summary>
	/// Server->Client: Banner message.
	/// </summary>
	internal class WW : SU
	{
		private string m_message;

		public WW(byte[] buffer, int offset, int count, Encoding enc)
		{
			QU reader = new QU(buffer, offset, count, enc);
			byte b = reader.N();
			if (b != (byte)GW.UserAuthBanner)
			{
				throw new SshException(
					SX.ProtocolError,
					string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unexpected packet {0}.", b)
				);
			}

			// Every character below 32, and DEL (127), becomes a space, line breaks included.
			// Example: "Hi\r\nthere" becomes "Hi  there".
			string message = reader.V();

			StringBuilder sb = new StringBuilder();

			// replace control characters
			for (int i = 0; i < message.Length; i++)
			{
				char c = message[i];
				if (c < 32 || c == 127)
					c = ' ';

				sb.Append(c);
			}

			m_message = sb.ToString();
			// The language tag is read to finish the packet and then discarded.
			string lang = reader.V();
		}

		public string Message
		{
			get { return m_message; }
		}
	}

	/// <summary>
	/// Server->Client: Server authentication methods available.
	/// </summary>
	internal class XW : SU
	{
		private string[] m_methods;
		private bool m_partialSuccess;

		/// <summary>
		/// Reads the list of methods that can continue, followed by the partial-success flag.
		/// </summary>
		public XW(byte[] buffer, int offset, int count, Encoding enc)
		{

			QU reader = new QU(buffer, offset, count, enc);
			byte b = reader.N();
			if (b != (byte)GW.UserAuthFailure)
			{
				throw new SshException(
					SX.ProtocolError,
					string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unexpected packet {0}.", b)
				);
			}

			// read data from buffer
			m_methods = reader.W();
			m_partialSuccess = reader.O();
		}

		public string[] Methods
		{
			get { return m_methods; }
		}

		public bool PartialSuccess
		{
			get { return m_partialSuccess; }
		}
	}

	/// <summary>
	/// Server->Client: Server authentication request.
	/// </summary>
	internal class YW : SU
	{
		private string m_name;
		private string m_instruction;
		private string m_language;
		private string[] m_prompts;
		private bool[] m_echo;

		/// <summary>
		/// Reads the name, instruction and language strings, then a prompt count and one prompt and
		/// echo flag per entry.
		/// </summary>
		public YW(byte[] buffer, int offset, int count, Encoding enc)
		{

			QU reader = new QU(buffer, offset, count, enc);
			byte b = reader.N();
			if (b != (byte)GW.UserAuthInfoRequest)
			{
				throw new SshException(
					SX.ProtocolError,
					string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unexpected packet {0}.", b)
				);
			}

			// read data from buffer
			this.m_name = reader.V();
			m_instruction = reader.V();
			m_language = reader.V();

			uint count2 = reader.Q();

			// Counts above 1024 are rejected before any arrays are allocated, which caps how much
			// memory a single packet can make this allocate.
			if (count2 > 1024)
			{
				throw new System.InvalidOperationException();
			}

			// Prompts and Echo stay parallel, index for index; a count of 0 gives two empty
			// arrays.
			m_prompts = new string[count2];
			m_echo = new bool[count2];

			for (int i = 0; i < m_prompts.Length; i++)
			{
				m_prompts[i] = reader.V();
				m_echo[i] = reader.O();
			}
		}

		public string Name
		{
			get { return this.m_name; }
		}

		public string Instruction
		{
			get { return m_instruction; }
		}

		public string[] Prompts
		{
			get { return m_prompts; }
		}

		public bool[] Echo
		{
			get { return m_echo; }
		}
	}

	/// <summary>
	/// Client->Server: Responses to the authentication prompts.
	/// </summary>
	internal class ZW : SU
	{
		private string[] m_responses;

		/// <summary>
		/// Keeps the given array itself; calling with no arguments gives an empty array and a count
		/// of 0 on the wire.
		/// </summary>
		public ZW(params string[] responses)
		{
			m_responses = responses;
		}

		public override void RC(RU writer)
		{
			SU.RC(writer, (byte)GW.UserAuthInfoResponse);
			// The count comes first so the responses can follow one per prompt, in order.
			SU.RC(writer, (uint)m_responses.Length);
			for (int i = 0; i < m_responses.Length; i++)
			{
				SU.RC(writer, m_responses[i]);
			}
		}
	}

	/// <summary>
	/// Server->Client: Sends the object identifier of the selected mechanism.
	/// </summary>
	internal class AX : SU
	{
		private ObjectIdentifier m_groupOID;

		/// <summary>
		/// Accepts the UserAuthInfoRequest type byte here too, then parses the single field as an
		/// ObjectIdentifier.
		/// </summary>
		public AX(byte[] buffer, int offset, int count, Encoding enc)
		{

			QU reader = new QU(buffer, offset, count, enc);
			byte b = reader.N();
			if (b != (byte)GW.UserAuthInfoRequest)
			{
				throw new SshException(
					SX.ProtocolError,
					string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unexpected packet {0}.", b)
				);
			}

			// read data from buffer
			byte[] oidBytes = reader.T();
			// Any failure in ObjectIdentifier.Parse propagates out of the constructor.
			m_groupOID = ObjectIdentifier.Parse(oidBytes);
		}

		public ObjectIdentifier GroupOID
		{
			get { return m_groupOID; }
		}
	}
}
