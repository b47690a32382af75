/*
 * Storage report properties: name, address, medium type, space and size figures, and catalog and
 * session counts.
 */
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	public enum JalderiaStorageReportProperty
	{
		StorageName,
		Address,
		MediumType,
		FreeSpace,
		TotalSpace,
		DataSize,
		CatalogCount,
		SessionCount,
		SessionCountByCatalog,
		DataSizeByCatalog,
	}

}
