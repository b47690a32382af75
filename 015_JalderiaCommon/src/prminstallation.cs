/*
 * An installation rule pairs a behavior mask with a client path, destination Guids and
 * OptionalField filters, which stay null when deserialized data lacks them.
 */
using System;
using System.Runtime.Serialization;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaInstallationRule
	{
		// installation behavior
		public JalderiaInstallationBehavior behavior;
		public string installationClientPath;

		// destinations for installation instructions
		public Guid[] destination;
		// destinations filters
		[OptionalField]
		public JalderiaSearchFilter[] filters;
	};

	// Installation behavior mask
	[Serializable]
	[Flags]
	public enum JalderiaInstallationBehavior
	{
		/// <summary>
		/// Behaviors combine bitwise, e.g. Install | NoReboot = 0x9; Nothing = 0 sets none.
		/// </summary>
		Nothing = 0x0,
		Install = 0x1,
		Update = 0x2,
		Remove = 0x4,
		NoReboot = 0x8,
		Connectivity = 0x10,
	};
    
}
