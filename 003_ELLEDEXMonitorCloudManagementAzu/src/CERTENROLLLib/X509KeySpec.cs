/*
 * Embedded CertEnroll key-spec values; zero means no key spec.
 */
namespace CERTENROLLLib {
	using System.Runtime.InteropServices;
	
	
	[TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.X509KeySpec")]
public enum X509KeySpec {
		
		XCN_AT_NONE = 0,
		
		XCN_AT_KEYEXCHANGE = 1,
		
		XCN_AT_SIGNATURE = 2,
	}
}
