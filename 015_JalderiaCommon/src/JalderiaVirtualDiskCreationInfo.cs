/*
 * Serializable virtual disk creation parameters: stream Guid, ESX virtual disk type and datastore
 * folder path.
 */
using System;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaVirtualDiskCreationInfo
	{
		public Guid streamId;
		public JalderiaEsxVirtualDiskType diskType;
		public string datastoreFolderPath;
	};

}
