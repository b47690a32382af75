/*
 * File and volume descriptors: three ulong timestamps, an attribute bit set, file and file system
 * records, type and state codes, I/O flags and info, and a volume summary.
 */
using System;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaFileTimes
	{
		public ulong createTime;
		public ulong changeTime;
		public ulong refTime;
	};

	/// <summary>
	/// Attributes combine bitwise, e.g. ReadOnly | Hidden | Archive = 0x23; Normal is 0, so it
	/// never appears as a set bit.
	/// </summary>
	[Serializable]
	[Flags]
	public enum JalderiaFileAttributes : uint
	{
		Normal = 0x00000000,
		ReadOnly = 0x00000001,
		Hidden = 0x00000002,
		System = 0x00000004,
		VolID = 0x00000008,
		Subdir = 0x00000010,
		Archive = 0x00000020,
		Link = 0x00000400,  // FILE_ATTRIBUTE_REPARSE_POINT is set
		Compressed = 0x00000800,
		Encrypted = 0x00004000,
		Resident = 0x40000000,
		/// <summary>
		/// FSSpec uses the top bit, which fits only because the base type is uint.
		/// </summary>
		FSSpec = 0x80000000,
	};

	[Serializable]
	public struct JalderiaFileInfo
	{
		public ulong id;
		public ulong size;
		public JalderiaFileTimes time;
		public JalderiaFileAttributes attrib;
		public string name;
	};

	[Serializable]
	public struct JalderiaFileSystemInfo
	{
		public JalderiaFileSystemType fileSystem;
		public ulong freeClusters;
		public ulong totalClusters;
		public uint clusterSize;
		public string name;
		public byte[] serial;
		public JalderiaFileSystemVolumeState state;
	};

	/// <summary>
	/// Each file system is a distinct bit from 0x2 upward, and None = 0 is the default.
	/// </summary>
	[Serializable]
	public enum JalderiaFileSystemType : uint
	{
		None = 0x0,
		NTFS = 0x2,
		FAT12 = 0x4,
		FAT16 = 0x8,
		FAT32 = 0x10,
		exFAT = 0x20,
	};

	/// <summary>
	/// No member is 0, so a default-initialized state matches neither Dirty nor Clean.
	/// </summary>
	[Serializable]
	public enum JalderiaFileSystemVolumeState : uint
	{
		Dirty = 0x2,
		Clean = 0x4,
	};

	[Serializable]
	[Flags]
	public enum JalderiaIoFlags : uint
	{
		/// <summary>
		/// ReadOnly is the only I/O flag; zero means no flag is set.
		/// </summary>
		ReadOnly = 0x1,
	};

	[Serializable]
	public struct JalderiaIoInfo
	{
		public Guid pluginId;
		public ulong size;
		public uint sectorSize;
		public JalderiaIoFlags flags;
	};



	[Serializable]
	public struct JalderiaVolumeInfo
	{
		public string Name;
		public string Label;
		public string FileSystem;
		public UInt64 Size;
	};

}
