/*
 * Wraps the Windows CryptoAPI for the rest of the library. CspProvider lazily acquires one
 * process-wide RSA context and one DSS/Diffie-Hellman context, caches them in static fields and
 * records whether an enhanced provider was obtained. Its Release frees both, and the next Acquire
 * call opens them again. Crypt32 holds the CryptoAPI constants, the P/Invoke declarations for
 * crypt32.dll, advapi32.dll and kernel32.dll, and the interop structs they take.
 * Crypt32.IsAvailable probes once whether those native calls can be made and caches the answer.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// CSP provider context.
	/// </summary>
	internal class CspProvider
	{
		/// <summary>
		/// Microsoft Base DSS and Diffie-Hellman Cryptographic Provider.
		/// </summary>
		public const string BaseDss = "Microsoft Base DSS and Diffie-Hellman Cryptographic Provider";

		/// <summary>
		/// Microsoft Enhanced DSS and Diffie-Hellman Cryptographic Provider.
		/// </summary>
		public const string EnhancedDss = "Microsoft Enhanced DSS and Diffie-Hellman Cryptographic Provider";

		/// <summary>
		/// Cached context handles, where IntPtr.Zero means not acquired yet or already released.
		/// AcquireRsa and AcquireDss fill them and hand the same handle to every later caller until
		/// Release clears them.
		/// </summary>
		private static IntPtr rsaCsp = IntPtr.Zero;
		private static IntPtr dsaCsp = IntPtr.Zero;
		/// <summary>
		/// These flags are only ever set to true, by AcquireRsa and AcquireDss when a non-base
		/// provider was obtained. Release does not reset them.
		/// </summary>
		private static bool rsaEnhanced = false;
		private static bool dsaEnhanced = false;
		/// <summary>
		/// dsaLastError holds the Win32 error of the latest DSS attempt, which is the base-provider
		/// fallback when that ran. dsaUsedError holds the error of the enhanced-provider attempt.
		/// Each is 0 after a successful attempt.
		/// </summary>
		private static int dsaLastError = 0;
		private static int dsaUsedError = 0;

		/// <summary>
		/// Gets a value indicating whether base or enhanced RSA CSP is used.
		/// </summary>
		/// <value><c>true</c> if enhanced RSA CSP is used, <c>false</c> otherwise.</value>
		public static bool IsRsaEnhanced()
		{
			// Called only for its side effect, because acquiring is what sets rsaEnhanced. If the
			// context cannot be acquired, this throws CryptographicException rather than returning
			// false.
			IntPtr rsa = AcquireRsa();
			return rsaEnhanced;
		}

		/// <summary>
		/// Gets a value indicating whether CSP context was acquired successfully.
		/// </summary>
		/// <value><c>true</c> if DSA CSP context is available, <c>false</c> otherwise.</value>
		public static bool IsDssAvailable()
		{
			// AcquireDss(false) does not throw, so this returns false when neither DSS provider
			// opens. Such a call retries both providers each time.
			IntPtr dsa = AcquireDss(false);
			return dsaCsp != IntPtr.Zero;
		}

		/// <summary>
		/// Gets a value indicating whether base or enhanced DSA CSP is used.
		/// </summary>
		/// <value><c>true</c> if enhanced DSA CSP is used, <c>false</c> otherwise.</value>
		public static bool IsDssEnhanced()
		{
			// Returns false both when only the base provider was opened and when none was.
			IntPtr dsa = AcquireDss(false);
			return dsaEnhanced;
		}

		/// <summary>
		/// Acquires the RSA CSP context.
		/// </summary>
		/// <returns>RSA CSP context.</returns>
		[System.Security.SecuritySafeCritical]
		public static IntPtr AcquireRsa()
		{
			// A cached handle is returned as is, without rechecking the provider.
			if (rsaCsp != IntPtr.Zero)
				return rsaCsp;

			int err;
			// A null provider name selects the default provider of type PROV_RSA_FULL. Flags 0
			// open the default key container, which AcquireCsp creates if it is missing.
			rsaCsp = AcquireCsp(null, Crypt32.PROV_RSA_FULL, 0, out err);
			if (rsaCsp == IntPtr.Zero)
				throw new CryptographicException(string.Format("Unable to acquire RSA CSP context ({0}).", err));

			// Only on Windows CE is the provider name read to tell base from enhanced. Every other
			// platform gets the enhanced flag without a check.
			if (System.Environment.OSVersion.Platform == PlatformID.WinCE)
			{
				// The name is read into a 256-byte buffer, and CryptGetProvParam writes the byte
				// count it used back into bufLen. A nonzero return means success; if the call
				// fails, rsaEnhanced stays false.
				byte[] buf = new byte[256];
				int bufLen = buf.Length;
				if (Crypt32.CryptGetProvParam(CspProvider.rsaCsp, Crypt32.PP_NAME, buf, ref bufLen, 0) != 0)
				{
					// The bytes are decoded as UTF-16. Any name not starting with "Microsoft Base"
					// counts as enhanced, and the ordinal comparison keeps culture out of the
					// match.
					string s = Encoding.Unicode.GetString(buf, 0, bufLen);
					if (!s.StartsWith("Microsoft Base", StringComparison.Ordinal))
						CspProvider.rsaEnhanced = true;
				}
			}
			else
			{
				CspProvider.rsaEnhanced = true;
			}

			return rsaCsp;
		}

		/// <summary>
		/// Acquires the DSA CSP context.
		/// </summary>
		/// <param name="throwIfFails">Throw exception if CSP context cannot be acquired?</param>
		/// <returns>DSA CSP context or <c>IntPtr.Zero</c>.</returns>
		public static IntPtr AcquireDss(bool throwIfFails)
		{
			// A handle from an earlier success is returned here even when throwIfFails is true.
			if (dsaCsp != IntPtr.Zero)
				return dsaCsp;

			// The enhanced DSS provider is tried first. CRYPT_VERIFYCONTEXT opens a context
			// without a key container, so AcquireCsp never takes its CRYPT_NEWKEYSET retry for
			// these calls.
			dsaCsp = AcquireCsp(CspProvider.EnhancedDss, Crypt32.PROV_DSS_DH, Crypt32.CRYPT_VERIFYCONTEXT, out dsaLastError);
			// Copies the enhanced attempt's error, because the base-provider fallback below
			// overwrites dsaLastError.
			dsaUsedError = dsaLastError;
			// The base provider is tried only if the enhanced one failed. dsaEnhanced is set only
			// when the enhanced attempt succeeded.
			if (dsaCsp == IntPtr.Zero)
				dsaCsp = AcquireCsp(CspProvider.BaseDss, Crypt32.PROV_DSS_DH, Crypt32.CRYPT_VERIFYCONTEXT, out dsaLastError);
			else
				dsaEnhanced = true;

			// When both attempts fail, the exception reports the base attempt's error code.
			// Nothing is cached, so the next call tries both providers again.
			if (dsaCsp == IntPtr.Zero)
			{
				if (throwIfFails)
					throw new CryptographicException(string.Format("Unable to acquire DSA CSP context ({0}).", dsaLastError));
				else
					return IntPtr.Zero;
			}

			return dsaCsp;
		}

		/// <summary>
		/// Acquires the CSP context.
		/// </summary>
		/// <param name="name">Name of the CSP.</param>
		/// <param name="type">CSP type.</param>
		/// <param name="flags">The CSP flags.</param>
		/// <param name="err">Error variable.</param>
		/// <returns>CSP context or <c>IntPtr.Zero</c> if failed.</returns>
		[System.Security.SecuritySafeCritical]
		private static IntPtr AcquireCsp(string name, int type, uint flags, out int err)
		{
			IntPtr csp;
			// The container name is always null. With flags 0 this opens the provider's default
			// container; with CRYPT_VERIFYCONTEXT no container is used. A zero result means
			// failure.
			int result = Crypt32.CryptAcquireContext(out csp, null, name, type, flags);

			if (result == 0)
			{
				// allow the key to be created if it does not exist already
				err = Marshal.GetLastWin32Error();
				// The retry runs only for a plain open (flags 0) whose container does not exist.
				// For example, AcquireRsa under an account without a default RSA container gets
				// NTE_BAD_KEYSET, and the second call creates the container with CRYPT_NEWKEYSET.
				if (err == Crypt32.NTE_BAD_KEYSET && flags == 0)
				{
					// err changes only if creation fails too. On success, control falls through to
					// the line that sets err to 0.
					result = Crypt32.CryptAcquireContext(out csp, null, name, type, Crypt32.CRYPT_NEWKEYSET);
					if (result == 0)
						err = Marshal.GetLastWin32Error();
				}

				if (result == 0)
					return IntPtr.Zero;
			}

			// all ok
			err = 0;
			// err is assigned on every path, as an out parameter requires: 0 on success, the last
			// Win32 error on failure.
			return csp;
		}

		/// <summary>
		/// Releases the CSP context.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		public static void Release()
		{
			// Each handle is released and zeroed so that the next Acquire call opens a new
			// context. The enhanced flags and the error fields keep their values.
			if (rsaCsp != IntPtr.Zero)
			{
				int result = Crypt32.CryptReleaseContext(rsaCsp, 0);
				rsaCsp = IntPtr.Zero;
			}

			if (dsaCsp != IntPtr.Zero)
			{
				int result = Crypt32.CryptReleaseContext(dsaCsp, 0);
				dsaCsp = IntPtr.Zero;
			}
		}
	}

	/// <summary>
	/// CryptoAPI wrapping functions.
	/// </summary>
	internal sealed class Crypt32
	{
		/// <summary>
		/// Algorithm class, type and SID values, which combine by OR into the CALG_* identifiers
		/// below.
		/// </summary>
		public const int ALG_CLASS_DATA_ENCRYPT = 24576;
		public const int ALG_CLASS_HASH = 32768;
		public const int ALG_TYPE_ANY = 0;
		public const int ALG_TYPE_BLOCK = 1536;
		public const int ALG_SID_DES = 1;
		public const int ALG_SID_RC2 = 2;
		public const int ALG_SID_3DES = 3;
		/// <summary>
		/// SIDs are only unique within a class, so ALG_SID_MD5 and ALG_SID_3DES can both be 3.
		/// </summary>
		public const int ALG_SID_MD5 = 3;
		public const int ALG_SID_SHA1 = 4;
		public const int ALG_SID_SSL3SHAMD5 = 8;
		public const int ALG_SID_SHA_256 = 12;
		public const int ALG_SID_SHA_384 = 13;
		public const int ALG_SID_SHA_512 = 14;
		public const int ALG_SID_HASH_30 = 30;
		/// <summary>
		/// Each CALG_* is class | type | SID. For example, CALG_MD5 = 32768 + 0 + 3 = 32771, and
		/// CALG_3DES = 24576 + 1536 + 3 = 26115.
		/// </summary>
		public const int CALG_MD5 = 32771;
		public const int CALG_SHA1 = 32772;
		public const int CALG_SSL3_SHAMD5 = 32776;
		public const int CALG_RC2 = 26114;
		public const int CALG_DES = 26113;
		public const int CALG_3DES = 26115;
		public const int CALG_SHA_256 = 32780;
		public const int CALG_SHA_384 = 32781;
		public const int CALG_SHA_512 = 32782;
		/// <summary>
		/// ALG_CLASS_HASH plus ALG_SID_HASH_30: 32768 + 30 = 32798.
		/// </summary>
		public const int CALG_HASH_30 = 32798;
		public const int CALG_DH_EPHEM = 43522;
		/// <summary>
		/// Bit flags for CryptAcquireContext and CryptGenKey; they can be combined by OR.
		/// </summary>
		public const uint CRYPT_EXPORTABLE = 1u;
		public const uint CRYPT_USER_PROTECTED = 2u;
		public const uint CRYPT_NEWKEYSET = 8u;
		public const uint CRYPT_DELETEKEYSET = 16u;
		public const uint CRYPT_MACHINE_KEYSET = 32u;
		public const uint CRYPT_SILENT = 64u;
		public const uint CRYPT_USER_KEYSET = 4096u;
		/// <summary>
		/// 4026531840 is 0xF0000000, which exceeds int.MaxValue. That is why these flags are uint,
		/// matching the uint a_dwFlags of CryptAcquireContext.
		/// </summary>
		public const uint CRYPT_VERIFYCONTEXT = 4026531840u;
		public const uint CRYPT_ACQUIRE_SILENT_FLAG = 64u;
		/// <summary>
		/// Policy flags combine by OR: IGNORE_ALL_NOT_TIME_VALID_FLAGS = 1 | 2 | 4 = 7.
		/// </summary>
		public const int CERT_CHAIN_POLICY_IGNORE_NOT_TIME_VALID_FLAG = 1;
		public const int CERT_CHAIN_POLICY_IGNORE_CTL_NOT_TIME_VALID_FLAG = 2;
		public const int CERT_CHAIN_POLICY_IGNORE_NOT_TIME_NESTED_FLAG = 4;
		public const int CERT_CHAIN_POLICY_IGNORE_ALL_NOT_TIME_VALID_FLAGS = 7;
		public const int CERT_CHAIN_POLICY_IGNORE_INVALID_BASIC_CONSTRAINTS_FLAG = 8;
		public const int CERT_CHAIN_POLICY_ALLOW_UNKNOWN_CA_FLAG = 16;
		public const int CERT_CHAIN_POLICY_IGNORE_WRONG_USAGE_FLAG = 32;
		public const int CERT_CHAIN_POLICY_IGNORE_INVALID_NAME_FLAG = 64;
		public const int CERT_CHAIN_POLICY_IGNORE_INVALID_POLICY_FLAG = 128;
		public const int CERT_CHAIN_POLICY_IGNORE_END_REV_UNKNOWN_FLAG = 256;
		public const int CERT_CHAIN_POLICY_IGNORE_CTL_SIGNER_REV_UNKNOWN_FLAG = 512;
		public const int CERT_CHAIN_POLICY_IGNORE_CA_REV_UNKNOWN_FLAG = 1024;
		public const int CERT_CHAIN_POLICY_IGNORE_ROOT_REV_UNKNOWN_FLAG = 2048;
		/// <summary>
		/// 3840 = 256 | 512 | 1024 | 2048, the four revocation-unknown flags. IGNORE_ALL (4095)
		/// sets every flag from 1 through 2048.
		/// </summary>
		public const int CERT_CHAIN_POLICY_IGNORE_ALL_REV_UNKNOWN_FLAGS = 3840;
		public const int CERT_CHAIN_POLICY_IGNORE_ALL = 4095;
		public const int CERT_CHAIN_POLICY_ALLOW_TESTROOT_FLAG = 32768;
		public const int CERT_CHAIN_POLICY_TRUST_TESTROOT_FLAG = 16384;
		/// <summary>
		/// 53247 = IGNORE_ALL 4095 + ALLOW_TESTROOT 32768 + TRUST_TESTROOT 16384.
		/// </summary>
		public const int CERT_CHAIN_POLICY_IGNORE_ALL_AND_TESTROOT = 53247;
		/// <summary>
		/// Store locations are small IDs shifted left by 16. CURRENT_USER is 1 &lt;&lt; 16 = 65536
		/// and LOCAL_MACHINE is 2 &lt;&lt; 16 = 131072, up to LOCAL_MACHINE_ENTERPRISE at 9
		/// &lt;&lt; 16 = 589824.
		/// </summary>
		public const int CERT_SYSTEM_STORE_CURRENT_USER = 65536;
		public const int CERT_SYSTEM_STORE_LOCAL_MACHINE = 131072;
		public const int CERT_SYSTEM_STORE_CURRENT_SERVICE = 262144;
		public const int CERT_SYSTEM_STORE_SERVICES = 327680;
		public const int CERT_SYSTEM_STORE_USERS = 393216;
		public const int CERT_SYSTEM_STORE_CURRENT_USER_GROUP_POLICY = 458752;
		public const int CERT_SYSTEM_STORE_LOCAL_MACHINE_GROUP_POLICY = 524288;
		public const int CERT_SYSTEM_STORE_LOCAL_MACHINE_ENTERPRISE = 589824;
		/// <summary>
		/// Trust error bits are independent and are tested with a bitwise AND against a chain's
		/// error status.
		/// </summary>
		public const int CERT_TRUST_NO_ERROR = 0;
		public const int CERT_TRUST_IS_NOT_TIME_VALID = 1;
		public const int CERT_TRUST_IS_NOT_TIME_NESTED = 2;
		public const int CERT_TRUST_IS_REVOKED = 4;
		public const int CERT_TRUST_IS_NOT_SIGNATURE_VALID = 8;
		public const int CERT_TRUST_IS_NOT_VALID_FOR_USAGE = 16;
		public const int CERT_TRUST_IS_UNTRUSTED_ROOT = 32;
		public const int CERT_TRUST_REVOCATION_STATUS_UNKNOWN = 64;
		public const int CERT_TRUST_IS_CYCLIC = 128;
		public const int CERT_TRUST_INVALID_EXTENSION = 256;
		public const int CERT_TRUST_INVALID_POLICY_CONSTRAINTS = 512;
		public const int CERT_TRUST_INVALID_BASIC_CONSTRAINTS = 1024;
		public const int CERT_TRUST_INVALID_NAME_CONSTRAINTS = 2048;
		public const int CERT_TRUST_HAS_NOT_SUPPORTED_NAME_CONSTRAINT = 4096;
		public const int CERT_TRUST_HAS_NOT_DEFINED_NAME_CONSTRAINT = 8192;
		public const int CERT_TRUST_HAS_NOT_PERMITTED_NAME_CONSTRAINT = 16384;
		public const int CERT_TRUST_HAS_EXCLUDED_NAME_CONSTRAINT = 32768;
		public const int CERT_TRUST_IS_PARTIAL_CHAIN = 65536;
		public const int CERT_TRUST_CTL_IS_NOT_TIME_VALID = 131072;
		public const int CERT_TRUST_CTL_IS_NOT_SIGNATURE_VALID = 262144;
		public const int CERT_TRUST_CTL_IS_NOT_VALID_FOR_USAGE = 524288;
		public const int CERT_TRUST_IS_OFFLINE_REVOCATION = 16777216;
		public const int CERT_TRUST_NO_ISSUANCE_CHAIN_POLICY = 33554432;
		/// <summary>
		/// ALL_ERRORS is 0x30FFFFF: every bit from 0 to 19, plus OFFLINE_REVOCATION (1 &lt;&lt; 24)
		/// and NO_ISSUANCE_CHAIN_POLICY (1 &lt;&lt; 25).
		/// </summary>
		public const int CERT_TRUST_ALL_ERRORS = 51380223;
		/// <summary>
		/// CRITICAL_ERRORS equals ALL_ERRORS minus 2679. It clears NOT_TIME_VALID, NOT_TIME_NESTED,
		/// REVOKED, NOT_VALID_FOR_USAGE, UNTRUSTED_ROOT, REVOCATION_STATUS_UNKNOWN,
		/// INVALID_POLICY_CONSTRAINTS and INVALID_NAME_CONSTRAINTS (1+2+4+16+32+64+512+2048).
		/// </summary>
		public const int CERT_TRUST_CRITICAL_ERRORS = 51377544;
		/// <summary>
		/// Trust info bits live in a separate status field from the error bits, so their values may
		/// repeat those above. IS_COMPLEX_CHAIN and IS_PARTIAL_CHAIN are both 65536.
		/// </summary>
		public const int CERT_TRUST_HAS_EXACT_MATCH_ISSUER = 1;
		public const int CERT_TRUST_HAS_KEY_MATCH_ISSUER = 2;
		public const int CERT_TRUST_HAS_NAME_MATCH_ISSUER = 4;
		public const int CERT_TRUST_IS_SELF_SIGNED = 8;
		public const int CERT_TRUST_HAS_PREFERRED_ISSUER = 256;
		public const int CERT_TRUST_HAS_ISSUANCE_CHAIN_POLICY = 512;
		public const int CERT_TRUST_HAS_VALID_NAME_CONSTRAINTS = 1024;
		public const int CERT_TRUST_IS_COMPLEX_CHAIN = 65536;
		public const int PP_NAME = 4;
		/// <summary>
		/// Flags for CryptFindCertificateKeyProvInfo and CryptAcquireCertificatePrivateKey, whose
		/// dwFlags parameters are declared as uint below.
		/// </summary>
		public const int CRYPT_FIND_USER_KEYSET_FLAG = 1;
		public const int CRYPT_ACQUIRE_COMPARE_KEY_FLAG = 4;
		public const int CRYPT_FIND_SILENT_KEYSET_FLAG = 64;
		public const uint PKCS12_INCLUDE_EXTENDED_PROPERTIES = 16u;
		public const int CERT_STORE_NO_CRYPT_RELEASE_FLAG = 1;
		public const int CERT_STORE_SET_LOCALIZED_NAME_FLAG = 2;
		public const int CERT_STORE_DEFER_CLOSE_UNTIL_LAST_FREE_FLAG = 4;
		public const int CERT_STORE_DELETE_FLAG = 16;
		public const int CERT_STORE_UNSAFE_PHYSICAL_FLAG = 32;
		public const int CERT_STORE_SHARE_STORE_FLAG = 64;
		public const int CERT_STORE_SHARE_CONTEXT_FLAG = 128;
		public const int CERT_STORE_MANIFOLD_FLAG = 256;
		public const int CERT_STORE_ENUM_ARCHIVED_FLAG = 512;
		public const int CERT_STORE_UPDATE_KEYID_FLAG = 1024;
		public const int CERT_STORE_BACKUP_RESTORE_FLAG = 2048;
		public const int CERT_STORE_READONLY_FLAG = 32768;
		public const int CERT_STORE_OPEN_EXISTING_FLAG = 16384;
		public const int CERT_STORE_CREATE_NEW_FLAG = 8192;
		public const int CERT_STORE_MAXIMUM_ALLOWED_FLAG = 4096;
		/// <summary>
		/// CryptoAPI HRESULT codes, kept as signed ints. This lets them compare directly with
		/// Marshal.GetLastWin32Error, as AcquireCsp does with NTE_BAD_KEYSET.
		/// </summary>
		public const int CERT_E_EXPIRED = -2146762495;
		public const int CERT_E_VALIDITYPERIODNESTING = -2146762494;
		public const int CERT_E_ROLE = -2146762493;
		public const int CERT_E_PATHLENCONST = -2146762492;
		public const int CERT_E_CRITICAL = -2146762491;
		public const int CERT_E_PURPOSE = -2146762490;
		public const int CERT_E_ISSUERCHAINING = -2146762489;
		public const int CERT_E_MALFORMED = -2146762488;
		public const int CERT_E_UNTRUSTEDROOT = -2146762487;
		public const int CERT_E_CHAINING = -2146762486;
		public const int TRUST_E_FAIL = -2146762485;
		public const int CERT_E_REVOKED = -2146762484;
		public const int CERT_E_UNTRUSTEDTESTROOT = -2146762483;
		public const int CERT_E_REVOCATION_FAILURE = -2146762482;
		public const int CERT_E_CN_NO_MATCH = -2146762481;
		public const int CERT_E_WRONG_USAGE = -2146762480;
		public const int TRUST_E_EXPLICIT_DISTRUST = -2146762479;
		public const int CERT_E_UNTRUSTEDCA = -2146762478;
		public const int CERT_E_INVALID_POLICY = -2146762477;
		public const int CERT_E_INVALID_NAME = -2146762476;
		public const int CRYPT_E_NOT_FOUND = -2146885628;
		public const int CRYPT_E_NO_KEY_PROPERTY = -2146885621;
		public const int CRYPT_E_REVOKED = -2146885616;
		public const int CRYPT_E_NO_REVOCATION_CHECK = -2146885614;
		public const int CRYPT_E_REVOCATION_OFFLINE = -2146885613;
		public const int CRYPT_E_EXISTS = -2146885627;
		public const int NTE_BAD_SIGNATURE = -2146893818;
		public const int NTE_BAD_KEYSET = -2146893802;
		public const int NTE_KEYSET_NOT_DEF = -2146893799;
		public const int NTE_SILENT_CONTEXT = -2146893790;
		public const int E_ACCESSDENIED = -2147024891;
		public const int TRUST_E_NO_SIGNER_CERT = -2146869246;
		public const int TRUST_E_CERT_SIGNATURE = -2146869244;
		public const int TRUST_E_BAD_DIGEST = -2146869232;
		public const int TRUST_E_BASIC_CONSTRAINTS = -2146869223;
		/// <summary>
		/// Key usage bits for the first byte that CertGetIntendedKeyUsage returns. CRL_SIGN and
		/// OFFLINE_CRL_SIGN are the same bit.
		/// </summary>
		public const int CERT_DIGITAL_SIGNATURE_KEY_USAGE = 128;
		public const int CERT_NON_REPUDIATION_KEY_USAGE = 64;
		public const int CERT_KEY_ENCIPHERMENT_KEY_USAGE = 32;
		public const int CERT_DATA_ENCIPHERMENT_KEY_USAGE = 16;
		public const int CERT_KEY_AGREEMENT_KEY_USAGE = 8;
		public const int CERT_KEY_CERT_SIGN_KEY_USAGE = 4;
		public const int CERT_OFFLINE_CRL_SIGN_KEY_USAGE = 2;
		public const int CERT_CRL_SIGN_KEY_USAGE = 2;
		public const int CERT_ENCIPHER_ONLY_KEY_USAGE = 1;
		/// <summary>
		/// Decipher-only is the high bit of the second key usage byte, which is why its value
		/// repeats DIGITAL_SIGNATURE's 128.
		/// </summary>
		public const int CERT_DECIPHER_ONLY_KEY_USAGE = 128;
		/// <summary>
		/// Key specs, as taken by CryptGetUserKey, CryptSignHash and CRYPT_KEY_PROV_INFO.dwKeySpec.
		/// </summary>
		public const int AT_KEYEXCHANGE = 1;
		public const int AT_SIGNATURE = 2;
		/// <summary>
		/// Property IDs for CertGetCertificateContextProperty and
		/// CertSetCertificateContextProperty. PUBKEY_HASH_RESERVED and PUBKEY_HASH share the value
		/// 8.
		/// </summary>
		public const int CERT_KEY_PROV_HANDLE_PROP_ID = 1;
		public const int CERT_KEY_PROV_INFO_PROP_ID = 2;
		public const int CERT_SHA1_HASH_PROP_ID = 3;
		public const int CERT_MD5_HASH_PROP_ID = 4;
		public const int CERT_KEY_CONTEXT_PROP_ID = 5;
		public const int CERT_KEY_SPEC_PROP_ID = 6;
		public const int CERT_IE30_RESERVED_PROP_ID = 7;
		public const int CERT_PUBKEY_HASH_RESERVED_PROP_ID = 8;
		public const int CERT_PUBKEY_HASH_PROP_ID = 8;
		public const int CERT_ENHKEY_USAGE_PROP_ID = 9;
		public const int CERT_NEXT_UPDATE_LOCATION_PROP_ID = 10;
		public const int CERT_DESCRIPTION_PROP_ID = 13;
		/// <summary>
		/// Predefined chain policies, passed by value as the IntPtr a_szPolicyOID of
		/// CertVerifyCertificateChainPolicy.
		/// </summary>
		public const int CERT_CHAIN_POLICY_BASE = 1;
		public const int CERT_CHAIN_POLICY_AUTHENTICODE = 2;
		public const int CERT_CHAIN_POLICY_AUTHENTICODE_TS = 3;
		public const int CERT_CHAIN_POLICY_SSL = 4;
		public const int CERT_CHAIN_POLICY_BASIC_CONSTRAINTS = 5;
		public const int CERT_CHAIN_POLICY_NT_AUTH = 6;
		public const int CERT_CHAIN_POLICY_MICROSOFT_ROOT = 7;
		/// <summary>
		/// Flags for the uint a_dwFlags of CertGetCertificateChain. REVOCATION_CHECK_CACHE_ONLY is
		/// 0x80000000 and only fits in uint.
		/// </summary>
		public const uint CERT_CHAIN_CACHE_END_CERT = 1u;
		public const uint CERT_CHAIN_THREAD_STORE_SYNC = 2u;
		public const uint CERT_CHAIN_CACHE_ONLY_URL_RETRIEVAL = 4u;
		public const uint CERT_CHAIN_USE_LOCAL_MACHINE_STORE = 8u;
		public const uint CERT_CHAIN_ENABLE_CACHE_AUTO_UPDATE = 16u;
		public const uint CERT_CHAIN_ENABLE_SHARE_STORE = 32u;
		public const uint CERT_CHAIN_REVOCATION_CHECK_END_CERT = 268435456u;
		public const uint CERT_CHAIN_REVOCATION_CHECK_CHAIN = 536870912u;
		public const uint CERT_CHAIN_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT = 1073741824u;
		public const uint CERT_CHAIN_REVOCATION_CHECK_CACHE_ONLY = 2147483648u;
		public const int CERT_NAME_EMAIL_TYPE = 1;
		public const int CERT_NAME_RDN_TYPE = 2;
		public const int CERT_NAME_ATTR_TYPE = 3;
		public const int CERT_NAME_SIMPLE_DISPLAY_TYPE = 4;
		public const int CERT_NAME_FRIENDLY_DISPLAY_TYPE = 5;
		public const int CERT_NAME_DNS_TYPE = 6;
		public const int CERT_NAME_URL_TYPE = 7;
		public const int CERT_NAME_UPN_TYPE = 8;
		public const int CERT_INFO_VERSION_FLAG = 1;
		public const int CERT_INFO_SERIAL_NUMBER_FLAG = 2;
		public const int CERT_INFO_SIGNATURE_ALGORITHM_FLAG = 3;
		public const int CERT_INFO_ISSUER_FLAG = 4;
		public const int CERT_INFO_NOT_BEFORE_FLAG = 5;
		public const int CERT_INFO_NOT_AFTER_FLAG = 6;
		public const int CERT_INFO_SUBJECT_FLAG = 7;
		public const int CERT_INFO_SUBJECT_PUBLIC_KEY_INFO_FLAG = 8;
		public const int CERT_INFO_ISSUER_UNIQUE_ID_FLAG = 9;
		public const int CERT_INFO_SUBJECT_UNIQUE_ID_FLAG = 10;
		public const int CERT_INFO_EXTENSION_FLAG = 11;
		/// <summary>
		/// A find type puts the compare function in its high 16 bits (CERT_COMPARE_SHIFT) and a
		/// CERT_INFO_* field in its low bits (CERT_COMPARE_MASK).
		/// </summary>
		public const int CERT_COMPARE_MASK = 65535;
		public const int CERT_COMPARE_SHIFT = 16;
		public const int CERT_COMPARE_ANY = 0;
		public const int CERT_COMPARE_SHA1_HASH = 1;
		public const int CERT_COMPARE_NAME = 2;
		public const int CERT_COMPARE_ATTR = 3;
		public const int CERT_COMPARE_MD5_HASH = 4;
		public const int CERT_COMPARE_PROPERTY = 5;
		public const int CERT_COMPARE_PUBLIC_KEY = 6;
		public const int CERT_COMPARE_HASH = 1;
		public const int CERT_COMPARE_NAME_STR_A = 7;
		public const int CERT_COMPARE_NAME_STR_W = 8;
		public const int CERT_COMPARE_KEY_SPEC = 9;
		public const int CERT_COMPARE_ENHKEY_USAGE = 10;
		public const int CERT_COMPARE_CTL_USAGE = 10;
		public const int CERT_COMPARE_SUBJECT_CERT = 11;
		public const int CERT_COMPARE_ISSUER_OF = 12;
		public const int CERT_COMPARE_EXISTING = 13;
		public const int CERT_COMPARE_SIGNATURE_HASH = 14;
		public const int CERT_COMPARE_KEY_IDENTIFIER = 15;
		public const int CERT_COMPARE_CERT_ID = 16;
		public const int CERT_COMPARE_CROSS_CERT_DIST_POINTS = 17;
		public const int CERT_COMPARE_PUBKEY_MD5_HASH = 18;
		/// <summary>
		/// Find types are compare &lt;&lt; 16 | info. For example, SUBJECT_NAME = 2 &lt;&lt; 16 + 7
		/// = 131079, ISSUER_STR_W = 8 &lt;&lt; 16 + 4 = 524292, and SHA1_HASH = 1 &lt;&lt; 16 =
		/// 65536.
		/// </summary>
		public const int CERT_FIND_ANY = 0;
		public const int CERT_FIND_SHA1_HASH = 65536;
		public const int CERT_FIND_MD5_HASH = 262144;
		public const int CERT_FIND_SIGNATURE_HASH = 917504;
		public const int CERT_FIND_KEY_IDENTIFIER = 983040;
		public const int CERT_FIND_HASH = 65536;
		public const int CERT_FIND_PROPERTY = 327680;
		public const int CERT_FIND_PUBLIC_KEY = 393216;
		public const int CERT_FIND_SUBJECT_NAME = 131079;
		public const int CERT_FIND_SUBJECT_ATTR = 196615;
		public const int CERT_FIND_ISSUER_NAME = 131076;
		public const int CERT_FIND_ISSUER_ATTR = 196612;
		/// <summary>
		/// The unsuffixed SUBJECT_STR and ISSUER_STR equal their wide (_W) variants.
		/// </summary>
		public const int CERT_FIND_SUBJECT_STR_A = 458759;
		public const int CERT_FIND_SUBJECT_STR_W = 524295;
		public const int CERT_FIND_SUBJECT_STR = 524295;
		public const int CERT_FIND_ISSUER_STR_A = 458756;
		public const int CERT_FIND_ISSUER_STR_W = 524292;
		public const int CERT_FIND_ISSUER_STR = 524292;
		public const int CERT_FIND_KEY_SPEC = 589824;
		public const int CERT_FIND_ENHKEY_USAGE = 655360;
		public const int CERT_FIND_CTL_USAGE = 655360;
		public const int CERT_FIND_SUBJECT_CERT = 720896;
		public const int CERT_FIND_ISSUER_OF = 786432;
		public const int CERT_FIND_EXISTING = 851968;
		public const int CERT_FIND_CERT_ID = 1048576;
		public const int CERT_FIND_CROSS_CERT_DIST_POINTS = 1114112;
		public const int CERT_FIND_PUBKEY_MD5_HASH = 1179648;
		/// <summary>
		/// Dispositions for CertAddCertificateContextToStore; OVERWRITE is an alias of
		/// REPLACE_EXISTING.
		/// </summary>
		public const int CERT_STORE_ADD_NEW = 1;
		public const int CERT_STORE_ADD_REPLACE_EXISTING = 3;
		public const int CERT_STORE_ADD_OVERWRITE = 3;
		public const int CERT_STORE_ADD_ALWAYS = 4;
		/// <summary>
		/// Store provider IDs are passed by value as the IntPtr lpszStoreProvider of CertOpenStore.
		/// </summary>
		public const int CERT_STORE_PROV_FILE = 3;
		/// <summary>
		/// Encoding types combine by OR: X509_ASN_ENCODING | PKCS_7_ASN_ENCODING = 65537.
		/// </summary>
		public const int X509_ASN_ENCODING = 1;
		public const int PKCS_7_ASN_ENCODING = 65536;
		public const int CERT_STORE_PROV_MSG = 1;
		public const int CERT_STORE_PROV_MEMORY = 2;
		public const int CERT_STORE_PROV_SYSTEM = 10;
		public const int CERT_STORE_PROV_CUSTOM = 103;
		/// <summary>
		/// Parameter IDs for the two CryptSetKeyParam overloads.
		/// </summary>
		public const int KP_IV = 1;
		public const int KP_MODE = 4;
		public const int KP_MODE_BITS = 5;
		public const int KP_P = 11;
		public const int KP_G = 12;
		public const int KP_Q = 13;
		public const int KP_X = 14;
		public const int KP_Y = 15;
		public const int KP_ALGID = 7;
		/// <summary>
		/// Provider types for CryptAcquireContext. AcquireRsa uses PROV_RSA_FULL and AcquireDss
		/// uses PROV_DSS_DH.
		/// </summary>
		public const int PROV_RSA_FULL = 1;
		public const int PKCS5_PADDING = 1;
		public const int PROV_DSS_DH = 13;
		public const int PROV_RSA_AES = 24;
		/// <summary>
		/// Blob types for CryptExportKey and CryptImportKey.
		/// </summary>
		public const int PUBLICKEYBLOB = 6;
		public const int PRIVATEKEYBLOB = 7;
		public const int CUR_BLOB_VERSION = 2;
		public const int SIMPLEBLOB = 1;
		public const int DSS_BLOB_VERSION = 3;
		public const int PLAINTEXTKEYBLOB = 8;
		public const int CERT_X500_NAME_STR = 3;
		public const int CERT_SIMPLE_NAME_STR = 1;
		public const int CERT_OID_NAME_STR = 2;
		public const int CRYPT_STRING_BASE64 = 1;
		public const int CRYPT_STRING_BINARY = 2;
		public const int CRYPT_STRING_BASE64REQUESTHEADER = 3;
		/// <summary>
		/// Flags that are ORed into a CERT_*_NAME_STR format.
		/// </summary>
		public const int CERT_NAME_STR_SEMICOLON_FLAG = 1073741824;
		public const int CERT_NAME_STR_NO_PLUS_FLAG = 536870912;
		public const int CERT_NAME_STR_NO_QUOTING_FLAG = 268435456;
		public const int CERT_NAME_STR_CRLF_FLAG = 134217728;
		public const int CERT_NAME_STR_COMMA_FLAG = 67108864;
		public const int CERT_NAME_STR_REVERSE_FLAG = 33554432;
		public const int CRYPT_ACQUIRE_ALLOW_NCRYPT_KEY_FLAG = 65536;
		public const int CRYPT_ACQUIRE_PREFER_NCRYPT_KEY_FLAG = 131072;
		public const int CRYPT_ACQUIRE_ONLY_NCRYPT_KEY_FLAG = 262144;

		/// <summary>
		/// Null until the first IsAvailable call computes it; from then on it holds the cached
		/// answer.
		/// </summary>
		private static bool? available;

		/// <summary>
		/// Guards the one-time computation of available.
		/// </summary>
		private static readonly object syncRoot = new object();

		/// <summary>
		/// Gets a value indicating whether the native cryptographic functions can be used.
		/// </summary>
		public static bool IsAvailable
		{
			get
			{
				// Reading the field once into a local means the HasValue test and the returned
				// value come from the same read. Once set, the field never changes, so this path
				// takes no lock.
				bool? value = available;
				if (value.HasValue)
					return value.Value;

				// Checked again under the lock so that concurrent first callers compute the value
				// only once.
				lock (syncRoot)
				{
					if (!available.HasValue)
					{
						// Only Windows NT and Windows CE get the native probe. Any other platform
						// is marked unavailable without calling into the DLLs.
						switch (Environment.OSVersion.Platform)
						{
							case PlatformID.Win32NT:
							case PlatformID.WinCE:
								available = TestAvailability();
								break;

							default:
								available = false;
								break;
						}
					}

					return available.Value;
				}
			}
		}

		/// <summary>
		/// Any exception from the probe, such as a missing DLL or entry point, counts as
		/// unavailable. IsAvailable caches this result and never probes again.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		private static bool TestAvailability()
		{
			try
			{
				AcquireAndReleaseContext();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The probe passes null container and provider, type 0 and flags 0, and releases a context
		/// only if one was acquired. A failing return still counts as available, because only an
		/// exception marks the API unavailable.
		/// </summary>
		[System.Security.SecurityCritical]
		private static void AcquireAndReleaseContext()
		{
			IntPtr csp;
			if (CryptAcquireContext(out csp, null, null, 0, 0) != 0)
			{
				int result = CryptReleaseContext(csp, 0);
			}
		}

		/// <summary>
		/// Returns a store handle, or IntPtr.Zero on failure. SetLastError makes the cause readable
		/// through Marshal.GetLastWin32Error, and the handle is closed with CertCloseStore.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true, CharSet=CharSet.Unicode,
			EntryPoint="CertOpenStore")]
		public static extern IntPtr
			CertOpenStore(IntPtr lpszStoreProvider,
			int dwMsgAndCertEncodingType, IntPtr hCryptProv,
			int dwFlags,
			String pvPara);

		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertCloseStore")]
		public static extern int
			CertCloseStore(IntPtr hCertStore, int dwFlags);

		/// <summary>
		/// Adds a context using a CERT_STORE_ADD_* disposition. Passing IntPtr.Zero as
		/// ppStoreContext asks for no copy of the added context.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertAddCertificateContextToStore")]
		public static extern int
			CertAddCertificateContextToStore(IntPtr hCertStore,
			IntPtr pCertContext,
			int dwAddDisposition,
			IntPtr ppStoreContext);

		[DllImport("crypt32.dll",SetLastError=true,
			EntryPoint="CertDeleteCertificateFromStore")]
		public static extern int
			CertDeleteCertificateFromStore(IntPtr pCertContext);

		/// <summary>
		/// Enumeration starts with IntPtr.Zero and passes each returned context back in to get the
		/// next one, which frees the previous one. A result of IntPtr.Zero ends the walk.
		/// </summary>
		[DllImport("crypt32.dll",SetLastError=true,
			EntryPoint="CertEnumCertificatesInStore")]
		public static extern IntPtr
			CertEnumCertificatesInStore(IntPtr hCertStore,
			IntPtr hPrevCertContext);

		/// <summary>
		/// Yields a provider handle and key spec for the certificate's private key. When
		/// pfCallerFreeProv is nonzero, the caller must release phProv.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CryptAcquireCertificatePrivateKey")]
		public static extern int
			CryptAcquireCertificatePrivateKey(IntPtr pCert,
			uint dwFlags, IntPtr pvReserved, out IntPtr phProv,
			out int pdwKeySpec, out int pfCallerFreeProv);


		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CryptFindCertificateKeyProvInfo")]
		public static extern int
			CryptFindCertificateKeyProvInfo(
			IntPtr pCert, uint dwFlags, IntPtr pvReserved);


		/// <summary>
		/// Frees a context obtained from enumeration, find, create or duplicate.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertFreeCertificateContext")]
		public static extern int
			CertFreeCertificateContext(IntPtr pCertContext);

		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertDuplicateCertificateContext")]
		public static extern IntPtr
			CertDuplicateCertificateContext(IntPtr pCertContext);

		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertGetCertificateContextProperty")]
		public static extern int
			CertGetCertificateContextProperty(IntPtr pCertContext,
			int dwPropId,
			IntPtr pvData,
			out int pcbData
			);


		/// <summary>
		/// dwType is a CERT_FIND_* value, and pvPara points to its search data. Passing the
		/// previous result as pPrevCertContext continues the search the same way enumeration does.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertFindCertificateInStore")]
		public static extern IntPtr
			CertFindCertificateInStore(IntPtr hCertStore,
			int dwCertEncodingType,
			int dwFlags,
			int dwType,
			IntPtr pvPara,
			IntPtr pPrevCertContext);


		/// <summary>
		/// Builds a context from encoded certificate bytes; free it with
		/// CertFreeCertificateContext.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertCreateCertificateContext")]
		public static extern IntPtr CertCreateCertificateContext(int dwCertEncodingType, byte[] pbCertEncoded, int cbCertEncoded);

		/// <summary>
		/// Builds the chain for a_pCert. The context written to a_pChainContext is freed with
		/// CertFreeCertificateChain and can be checked with CertVerifyCertificateChainPolicy.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertGetCertificateChain")]
		public static extern int CertGetCertificateChain(
			IntPtr a_hChainEngine,
			IntPtr a_pCert,
			IntPtr a_pTime,
			IntPtr a_hAdditionalStore,
			ref CERT_CHAIN_PARA a_pChainPara,
			uint a_dwFlags,
			IntPtr a_pvReserved,
			out IntPtr a_pChainContext );

		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertFreeCertificateChain")]
		public static extern void CertFreeCertificateChain(IntPtr a_pChain );

		/// <summary>
		/// Writes up to a_pcbKeyUsage bytes of key usage into the int, whose low byte carries the
		/// CERT_*_KEY_USAGE bits above.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertGetIntendedKeyUsage")]
		public static extern int CertGetIntendedKeyUsage(
			int a_dwCertEncodingType,
			IntPtr a_pCertInfo,
			out int a_pbKeyUsage,
			int a_pcbKeyUsage );

		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertGetEnhancedKeyUsage")]
		public static extern int CertGetEnhancedKeyUsage(
			IntPtr a_pCertContext,
			uint a_dwFlags,
			IntPtr a_pUsage,
			ref int a_pcbUsage );

		/// <summary>
		/// This overload is bound to CRYPT_KEY_PROV_INFO, the data type of
		/// CERT_KEY_PROV_INFO_PROP_ID.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertSetCertificateContextProperty")]
		public static extern int CertSetCertificateContextProperty(
			IntPtr a_pCertContext,
			int a_dwPropId,
			int a_dwFlags,
			ref CRYPT_KEY_PROV_INFO a_pvData );

		/// <summary>
		/// AcquireRsa calls this with PP_NAME. a_pdwDataLen carries the buffer size in and the
		/// written length out.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptGetProvParam")]
		public static extern int CryptGetProvParam(
			IntPtr a_hProv,
			int a_dwParam,
			byte[] a_pbData,
			ref int a_pdwDataLen,
			int a_dwFlags );

		/// <summary>
		/// Clears length bytes at ptr.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint="RtlZeroMemory")]
		public static extern bool ZeroMemory(IntPtr ptr, int length);

		/// <summary>
		/// The explicit W entry point with Unicode marshaling sends container and provider names as
		/// UTF-16. As for the other int-returning functions here, nonzero means success.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true, CharSet=CharSet.Unicode,
			EntryPoint="CryptAcquireContextW")]
		public static extern int CryptAcquireContext(out IntPtr a_phProv,
			string a_pszContainer, string a_pszProvider, int a_dwProvType,
			uint a_dwFlags);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptReleaseContext")]
		public static extern int CryptReleaseContext(IntPtr a_hProv,
			int a_dwFlags);

		/// <summary>
		/// The returned key handle is freed with CryptDestroyKey.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptGetUserKey")]
		public static extern int CryptGetUserKey(IntPtr a_hProv,
			uint a_dwKeySpec, out IntPtr a_phUserKey);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptDestroyKey")]
		public static extern int CryptDestroyKey(IntPtr a_hKey);

		/// <summary>
		/// a_dwAlgId takes a CALG_* hash ID. The hash handle is freed with CryptDestroyHash.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptCreateHash")]
		public static extern int CryptCreateHash(IntPtr a_hProv, int a_dwAlgId,
			IntPtr a_hKey, int a_dwFlags, out IntPtr a_phHash);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptDestroyHash")]
		public static extern int CryptDestroyHash(IntPtr a_hHash);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptHashData")]
		public static extern int CryptHashData(IntPtr a_hHash, byte[] a_pbData,
			int a_dwDataLen, int a_dwFlags);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptSetHashParam")]
		public static extern int CryptSetHashParam(IntPtr a_hHash,
			int a_dwParam, byte[] a_pbData, int a_dwFlags);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptGetHashParam")]
		public static extern int CryptGetHashParam(IntPtr a_hHash,
			int a_dwParam, byte[] a_pbData, ref int a_pdwDataLen,
			int a_dwFlags);

		/// <summary>
		/// a_pdwSigLen carries the buffer size in and the signature length out.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptSignHash")]
		public static extern int CryptSignHash(IntPtr a_hHash,
			int a_dwKeySpec, IntPtr a_szDescription, int a_dwFlags,
			byte[] a_pbSignature, ref int a_pdwSigLen);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptVerifySignature")]
		public static extern int CryptVerifySignature(IntPtr a_hHash,
			byte[] a_pbSignature, int a_dwSigLen, IntPtr a_hPubKey,
			IntPtr a_szDescription, int a_dwFlags);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptGenKey")]
		public static extern int CryptGenKey(IntPtr a_hProv,
			int a_Algid, uint a_dwFlags, out IntPtr a_hKey);

		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CryptImportPublicKeyInfo")]
		public static extern int CryptImportPublicKeyInfo(
			IntPtr a_hProv,
			int a_dwCertificateEncodingType,
			IntPtr a_pKeyInfo,
			out IntPtr a_phHandle );

		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CryptEncryptMessage")]
		public static extern int CryptEncryptMessage( ref CRYPT_ENCRYPT_MESSAGE_PARA pEncryptPara,
			int cRecipientCert,      // IN     number of recipient certificates
			IntPtr [] rgpRecipientCert,    // IN     array of recipient certificates,
			byte[] pbToBeEncrypted,  // IN     plain text
			int cbToBeEncrypted,     // IN     plain text size
			[In, Out] byte[] pbEncryptedBlob,   // OUT    pointer to resulting encrypted blob
			ref int pcbEncryptedBlob);     // IN/OUT  pointer to size of encrypted blob

		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CryptDecryptMessage")]
		public static extern int CryptDecryptMessage(
			ref CRYPT_DECRYPT_MESSAGE_PARA pDecryptPara,
			byte[] pbEncryptedBlob,  // IN     encrypted blob
			int cbEncryptedBlob,     // IN     encrypted blob size
			byte[] pbDecrypted,      // OUT    pointer to plain text
			[In, Out] ref int pcbDecrypted,       // IN/OUT  pointer to plain text size
			IntPtr ppXchgCert        // OUT    pointer to the sender's CERT_CONTEXT
			);

		/// <summary>
		/// Encrypts in place at a_pbData. a_pdwDataLen carries the plaintext length in and the
		/// ciphertext length out, and a_dwBufLen is the buffer capacity, which must leave room for
		/// padding when a_Final is nonzero.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptEncrypt")]
		public static extern int CryptEncrypt(IntPtr a_hKey, IntPtr a_hHash, int a_Final,
			int a_dwFlags, IntPtr a_pbData, ref int a_pdwDataLen, int a_dwBufLen);

		/// <summary>
		/// Decrypts in place; on the final block a_pdwDataLen comes back shorter once padding is
		/// removed.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptDecrypt")]
		public static extern int CryptDecrypt(IntPtr a_hKey, IntPtr a_hHash, int a_Final,
			int a_dwFlags, IntPtr a_pbData, ref int a_pdwDataLen);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptImportKey")]
		public static extern int CryptImportKey(IntPtr a_hProv, IntPtr a_pbData, int a_dwDataLen, IntPtr a_hPubKey, int a_dwFlags, out IntPtr a_phKey);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptExportKey")]
		public static extern int CryptExportKey(IntPtr a_hKey, IntPtr a_hExpKey, int a_dwBlobType, int a_dwFlags, IntPtr a_pbData, ref int a_pdwDataLen);


		/// <summary>
		/// Both overloads bind to the same CryptSetKeyParam entry point: this one takes a native
		/// pointer, the next a managed array passed as a pointer to its bytes.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptSetKeyParam")]
		public static extern int CryptSetKeyParam(IntPtr a_hKey, int a_dwParam, IntPtr a_data, int a_dwFlags);

		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptSetKeyParam")]
		public static extern int CryptSetKeyParam(IntPtr a_hKey, int a_dwParam, byte[] a_pbData, int a_dwFlags);

		/// <summary>
		/// Fills the first a_dwLen bytes of a_pbBuffer with random data from the context.
		/// </summary>
		[DllImport("advapi32.dll", SetLastError=true,
			EntryPoint="CryptGenRandom")]
		public static extern int CryptGenRandom(IntPtr a_hProv, int a_dwLen, byte[] a_pbBuffer);

		/// <summary>
		/// The predefined policies are passed as integers through a_szPolicyOID. The verdict lands
		/// in pPolicyStatus.dwError, while the return value only shows whether the check ran.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			EntryPoint="CertVerifyCertificateChainPolicy")]
		public static extern int CertVerifyCertificateChainPolicy(
			IntPtr a_szPolicyOID,
			IntPtr pChainContext,
			ref CERT_CHAIN_POLICY_PARA pPolicyPara,
			ref CERT_CHAIN_POLICY_STATUS pPolicyStatus );

		/// <summary>
		/// pPfx points to a CRYPT_DATA_BLOB holding the PFX bytes. The password goes as UTF-16, and
		/// the returned store is closed with CertCloseStore.
		/// </summary>
		[DllImport("crypt32.dll", SetLastError=true,
			CharSet=CharSet.Unicode)]
		public static extern IntPtr PFXImportCertStore(IntPtr pPfx,
			string pszPassword, uint dwFlags);

		[DllImport("crypt32.dll", SetLastError=true,
			CharSet=CharSet.Unicode)]
		public static extern int PFXVerifyPassword(IntPtr pPfx,
			string pszPassword, int dwFlags);

		[DllImport("crypt32.dll", SetLastError=true)]
		public static extern int PFXIsPFXBlob(IntPtr pPfx);

		/// <summary>
		/// These structs use C#'s default sequential layout, so their field order must match the
		/// native definitions.
		/// </summary>
		public struct CRYPT_ALGORITHM_IDENTIFIER
		{
			public int pszObjId;
			public IntPtr Parameters;
		}

		public struct CRYPT_OBJID_BLOB
		{
			[MarshalAs(UnmanagedType.LPStr)]
			public string pszObjId;
			public CRYPT_ALGORITHM_IDENTIFIER KeyEncryptionAlgorithm;
		}

		// CRYPT_ENCRYPT_MESSAGE_PARA
		public struct CRYPT_ENCRYPT_MESSAGE_PARA
		{
			/// <summary>
			/// cbSize must hold Marshal.SizeOf of the struct before the call.
			/// </summary>
			public int cbSize;
			public int dwMsgEncodingType;
			public IntPtr hCryptProv;
			public CRYPT_OBJID_BLOB ContentEncryptionAlgorithm;
			public IntPtr pvEncryptionAuxInfo;
			public int dwFlags;
			public int dwInnerContentType;
		};

		// CRYPT_DECRYPT_MESSAGE_PARA

		public struct CRYPT_DECRYPT_MESSAGE_PARA
		{
			public int cbSize;
			public int dwMsgAndCertEncodingType;
			public int cCertStore;
			public IntPtr rghCertStore;
			public int dwFlags;
		};

		// CRYPT_KEY_PROV_INFO
		public struct CRYPT_KEY_PROV_INFO
		{
			/// <summary>
			/// Strings marshal as pointers to UTF-16 text, which the native struct expects.
			/// </summary>
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pwszContainerName;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pwszProvName;
			public int dwProvType;
			public uint dwFlags;
			public int cProvParam;
			public IntPtr rgProvParam;
			public int dwKeySpec;
		}

		// CRYPT_DATA_BLOB
		public struct CRYPT_DATA_BLOB
		{
			/// <summary>
			/// A byte count with a pointer to the bytes; this is the layout the PFX functions take
			/// through pPfx.
			/// </summary>
			public int cbData;
			public IntPtr pbData;
		}

		// CRYPT_ATTRIBUTE_TYPE_VALUE
		public struct CRYPT_ATTRIBUTE_TYPE_VALUE
		{
			public ushort dwType;
			public CRYPT_DATA_BLOB Value;
		}

		public struct CERT_ENROLLMENT_PROP_ID
		{
			public int dwFlags;
			public int dwStatus;
			public int dwCAType;
			[MarshalAs(UnmanagedType.LPWStr)]
			public string pMasterCertStore;
		}

		// CERT_CHAIN_PARA
		public struct CERT_CHAIN_PARA
		{
			public IntPtr cbSize;
			public CRYPT_ATTRIBUTE_TYPE_VALUE RequestedUsage;
		}

		// CERT_CHAIN_POLICY_PARA
		public struct CERT_CHAIN_POLICY_PARA
		{
			/// <summary>
			/// dwFlags takes CERT_CHAIN_POLICY_IGNORE_* flags, and cbSize must hold the struct
			/// size.
			/// </summary>
			public int cbSize;
			public int dwFlags;
			public IntPtr pvExtraPolicyPara;
		}

		// CERT_CHAIN_POLICY_STATUS
		public struct CERT_CHAIN_POLICY_STATUS
		{
			public int cbSize;
			/// <summary>
			/// dwError receives the policy result, such as CERT_E_UNTRUSTEDROOT; lChainIndex and
			/// lElementIndex locate the failing element.
			/// </summary>
			public int dwError;
			public int lChainIndex;
			public int lElementIndex;
			public IntPtr pvExtraPolicyStatus;
		}

	}
}
