/*
 * Embedded CertEnroll enrollment context; no member is 0, so
 * default(X509CertificateEnrollmentContext) is unnamed.
 */
namespace CERTENROLLLib {
	using System.Runtime.InteropServices;
	
	
	[TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.X509CertificateEnrollmentContext")]
public enum X509CertificateEnrollmentContext {
		
		ContextUser = 1,
		
		ContextMachine = 2,
		
		ContextAdministratorForceMachine = 3,
	}
}
