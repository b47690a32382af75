/*
 * Serializable system state protection rule: systemState and systemVolume flags plus the Guid of a
 * storage.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaSystemStateProtectionRule
	{
		public bool systemState;
		public bool systemVolume;
		public Guid storageId;
	};
}
