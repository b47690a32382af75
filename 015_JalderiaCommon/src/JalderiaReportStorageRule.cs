/*
 * Serializable report storage rule holding only the Guid of a storage.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaReportStorageRule
	{
		public Guid storageId;
	};


}
