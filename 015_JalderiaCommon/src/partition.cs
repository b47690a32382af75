/*
 * Serializable disk layout records: partition type bits, partition offset, size and sector size,
 * and physical disk details.
 */
using System;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	/// <summary>
	/// Each type is a single bit, so values can be OR-ed, e.g. Primary | Gpt = 0x9.
	/// </summary>
	[Serializable]
	public enum JalderiaPartType : uint
	{
		Primary = 0x1,
		Logical = 0x2,
		Dynamic = 0x4,
		Gpt		= 0x8,
		Apt		= 0x10,
	};

	// partition information
	[Serializable]
	public struct JalderiaPartInfo
	{
		public JalderiaPartType type;
		public UInt64 offset;
		public UInt64 size;
		public uint sectorSize;
	};

	[Serializable]
	public struct JalderiaPhysicalDiskInfo
	{
		public UInt32 number;
		public string model;
		public string serialNumber;
		public uint sectorSize;
		public UInt64 size;
	};
}
