/*
 * Search metadata enums: a flags set of field roles, long identifiers for computer fields, and
 * search field manager kinds.
 */
using System;
using System.Linq;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	/// <summary>
	/// Roles combine bitwise, e.g. Sortable | Enumerable = 0x06; Unknown (0) means no role bit.
	/// </summary>
	[Serializable]
	[Flags]
	public enum JalderiaSearchFieldRole
	{
		Unknown				= 0x00,
		Custom				= 0x01,
		Sortable			= 0x02, // sortable by jalderia engine
		Enumerable			= 0x04, // enumerable by jalderia engine
		Groupable			= 0x08, // groupable
		Computable			= 0x10, // computable
	}

	[Serializable]
	public enum JalderiaSearchComputerFields : long
	{
		Id					= 0x01, // [Key|NA]
		Address				= 0x02,
		MachineName			= 0x03,
		Mbsn				= 0x04,
		Port				= 0x05,
		PortIc				= 0x06,
		Role				= 0x07,
		State				= 0x08,
		CreationTime		= 0x09,
		ModificationTime	= 0x0A,
		Replicated			= 0x0B,
		ReplicaTime			= 0x0C,
		PortTr				= 0x0D,
		OperatingSystemVersion	= 0x0E,
		OperatingSystemIsWorkStation = 0x0F,
		OperatingSystem64Bit = 0x10,
		TimeZoneInfo		= 0x11, // time bias
		RequireAlignment	= 0x12, // Require alignment for SIOS mechanism
		/// <summary>
		/// The numbering skips 0x13, jumping from RequireAlignment = 0x12.
		/// </summary>
		DistinguishedName	= 0x14,
		Domain				= 0x15,
		Workgroup			= 0x16,
		ADFolder			= 0x17,
	};

	[Serializable]
	public enum JalderiaSearchFieldManagerType
	{
		/// <summary>
		/// Starting at 1 makes Policies = 2 and leaves a zero value unnamed.
		/// </summary>
		Computers = 1,
		Policies,
	};
}
