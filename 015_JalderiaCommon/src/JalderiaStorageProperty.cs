/*
 * Storage property keys: Catalog = 0, then three Esx keys numbered implicitly.
 */
using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	public enum JalderiaStorageProperty
	{
		Catalog,
		EsxLocation,
		EsxConnection,
		EsxCredentials,
	}
}
