/*
 * Serializable file protection rule: item paths, wildcard patterns, a fileSios flag and the Guid
 * of a storage.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaFileProtectionRule
	{
		public string[] itemPath;
		public string[] wildCards;
		public bool fileSios;
		public Guid storageId;
	}
}
