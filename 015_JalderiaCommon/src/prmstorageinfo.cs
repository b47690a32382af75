/*
 * Storage metadata: medium types, a storage record with ids, address, times and an extra
 * Hashtable, option bits, add-on types tagged with type names, and add-on info.
 */
using System;
using System.Collections;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	// storage types
	[Serializable]
	public enum JalderiaStorageMediumType
	{
		/// <summary>
		/// Disk is 0, so a default storage record reports the Disk medium.
		/// </summary>
		Disk = 0,
		Esx = 1,
		Report = 2,
	};

	[Serializable]
	public struct JalderiaStorageInfo
	{
		public Guid id;
		public string name;
		public Guid computerId;
		public string address;
		public JalderiaStorageMediumType mediumType;
		public DateTime creationTime;
		public DateTime modificationTime;
		// addition properties
		public Hashtable properties;
	};

	[Serializable]
	[Flags]
	public enum JalderiaStorageOptions
	{
		Unknown = 0,
		/// <summary>
		/// Options combine bitwise, e.g. AllowIncompleteSession | AllowSessionChildStreams = 0x5.
		/// </summary>
		AllowIncompleteSession = 0x0001,
		AllowSiblingSteams = 0x0002,
		AllowSessionChildStreams = 0x0004,
	};

	[Serializable]
	public enum JalderiaStorageAddonType
	{
		Unknown = 0,
		/// <summary>
		/// Every add-on member except Unknown carries a type name string through
		/// JalderiaAddonTypename.
		/// </summary>
		[JalderiaAddonTypename("Jalderia.Server.JalderiaEsxStorageMedium")]
		Esx 	= 1,
		[JalderiaAddonTypename("Jalderia.Diagnostics.JalderiaReportStorageMedium")]
		Report 	= 2,
	};

	[Serializable]
	public struct JalderiaStorageAddonInfo
	{
		public string typename;
		public Version version;
	};
}
