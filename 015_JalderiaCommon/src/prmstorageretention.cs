/*
 * Retention selects storages by Guid and medium type arrays with a maximum lifetime; migration
 * names one storage Guid.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaStorageRetentionRule
	{
		public Guid[] storageIds;
		public JalderiaStorageMediumType[] mediumTypes;
		public TimeSpan maxLifetime;
	};

	[Serializable]
	public struct JalderiaStorageMigrationRule
	{
		public Guid storageId;
	};


}
