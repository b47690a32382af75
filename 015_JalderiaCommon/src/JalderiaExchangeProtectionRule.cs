/*
 * Serializable Exchange protection rule: item paths, replica, blockSios and logShipping flags, and
 * the Guid of a storage.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaExchangeProtectionRule
	{
		public string[] itemPath;
		public bool replica;
		public bool blockSios;
		public bool logShipping;
		public Guid storageId;
	}
}
