/*
 * Embedded CertEnroll COM interface; ComImport with this Guid binds it to the native object, and
 * only Encode is declared.
 */
namespace CERTENROLLLib {
	using System.Runtime.InteropServices;

	[Guid("728AB303-217D-11DA-B2A4-000E7BBB2B09")]
	[ComImport]
	[TypeIdentifier()]
	public interface IX500DistinguishedName {
		[DispId(0x60020001)]
		void Encode([In] [MarshalAs(UnmanagedType.BStr)] string strName, [In] X500NameFlags NameFlags = X500NameFlags.XCN_CERT_NAME_STR_NONE);
	}
}
