/*
 * Serializable installation package record: product code, name, version, manufacturer, location,
 * capacity, a JalderiaComputerRole mask and an int installation order.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
// Product information structure
	[Serializable]
	public struct JalderiaInstallationPackageInfo
	{
		public string productCode;
		public int capacity;  // product capacity
		public string productName;
		public string productVersion;
		public string manufacturer;
		public string location;
		public JalderiaComputerRole roleMask;
		public int installationOrder;
	};
}
