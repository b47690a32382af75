/*
 * Embedded CertEnroll choice of how much of the certificate chain a PFX export includes.
 */
namespace CERTENROLLLib {
	using System.Runtime.InteropServices;
	
	
	[TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.PFXExportOptions")]
public enum PFXExportOptions {
		
		PFXExportEEOnly = 0,
		
		PFXExportChainNoRoot = 1,
		
		PFXExportChainWithRoot = 2,
	}
}
