/*
 * Embedded CertEnroll flags that select public-key OID info by key use; zero means any.
 */
namespace CERTENROLLLib {
	using System.Runtime.InteropServices;
	
	
	[TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.ObjectIdPublicKeyFlags")]
public enum ObjectIdPublicKeyFlags {
		
		XCN_CRYPT_OID_INFO_PUBKEY_ANY = 0,
		
		/// <summary>
		/// Bit 31, written as a negative int.
		/// </summary>
		XCN_CRYPT_OID_INFO_PUBKEY_SIGN_KEY_FLAG = -2147483648,
		
		XCN_CRYPT_OID_INFO_PUBKEY_ENCRYPT_KEY_FLAG = 0x40000000,
	}
}
