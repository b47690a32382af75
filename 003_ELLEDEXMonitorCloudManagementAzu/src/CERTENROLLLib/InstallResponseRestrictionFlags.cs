/*
 * Restriction flags for installing a certificate response; values are powers of two, e.g.
 * 0x02|0x04 = 6 allows both.
 */
namespace CERTENROLLLib {
	using System.Runtime.InteropServices;
	
	
	[TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.InstallResponseRestrictionFlags")]
public enum InstallResponseRestrictionFlags {
		
		AllowNone = 0,
		
		AllowNoOutstandingRequest = 1,
		
		AllowUntrustedCertificate = 0x02,
		
		AllowUntrustedRoot = 0x04,
	}
}
