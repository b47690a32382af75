/*
 * Embedded COM interop enum matched to the CertEnroll type library by its type identifier.
 */
namespace CERTENROLLLib {
	using System.Runtime.InteropServices;
	
	
	[TypeIdentifier("728ab348-217d-11da-b2a4-000e7bbb2b09", "CERTENROLLLib.AlgorithmFlags")]
public enum AlgorithmFlags {
		
		AlgorithmFlagsNone = 0,
		
		AlgorithmFlagsWrap = 1,
	}
}
