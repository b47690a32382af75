/*
 * Embedded CertEnroll enum that mixes OID group numbers with masks and flag bits packed into one
 * int, so a value is split with the masks below.
 */
namespace CERTENROLLLib {
	using System.Runtime.InteropServices;
	
	
	[TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.ObjectIdGroupId")]
public enum ObjectIdGroupId {
		
		XCN_CRYPT_ANY_GROUP_ID = 0,
		
		XCN_CRYPT_HASH_ALG_OID_GROUP_ID = 1,
		
		XCN_CRYPT_ENCRYPT_ALG_OID_GROUP_ID = 2,
		
		XCN_CRYPT_PUBKEY_ALG_OID_GROUP_ID = 3,
		
		XCN_CRYPT_SIGN_ALG_OID_GROUP_ID = 4,
		
		XCN_CRYPT_RDN_ATTR_OID_GROUP_ID = 5,
		
		XCN_CRYPT_EXT_OR_ATTR_OID_GROUP_ID = 6,
		
		XCN_CRYPT_ENHKEY_USAGE_OID_GROUP_ID = 7,
		
		XCN_CRYPT_POLICY_OID_GROUP_ID = 8,
		
		XCN_CRYPT_TEMPLATE_OID_GROUP_ID = 9,
		
		XCN_CRYPT_LAST_OID_GROUP_ID = 10,
		
		/// <summary>
		/// Aliases HASH_ALG (1), and LAST_ALG aliases SIGN_ALG (4), so the algorithm groups span 1
		/// through 4.
		/// </summary>
		XCN_CRYPT_FIRST_ALG_OID_GROUP_ID = 1,
		
		XCN_CRYPT_LAST_ALG_OID_GROUP_ID = 4,
		
		/// <summary>
		/// Keeps the low 16 bits, the group number.
		/// </summary>
		XCN_CRYPT_GROUP_ID_MASK = 0x0000FFFF,
		
		XCN_CRYPT_OID_PREFER_CNG_ALGID_FLAG = 0x40000000,
		
		/// <summary>
		/// Bit 31, written negative because the underlying type is int.
		/// </summary>
		XCN_CRYPT_OID_DISABLE_SEARCH_DS_FLAG = -2147483648,
		
		XCN_CRYPT_OID_INFO_OID_GROUP_BIT_LEN_MASK = 0x0FFF0000,
		
		/// <summary>
		/// Key length is (v &amp; 0x0FFF0000) &gt;&gt; 16; for example 0x08000001 gives 0x800 =
		/// 2048 with group 1.
		/// </summary>
		XCN_CRYPT_OID_INFO_OID_GROUP_BIT_LEN_SHIFT = 0x00000010,
		
		XCN_CRYPT_KEY_LENGTH_MASK = 0x0FFF0000,
	}
}
