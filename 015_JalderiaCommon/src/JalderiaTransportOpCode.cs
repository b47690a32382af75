/*
 * Transport operation codes as uint; Unknown = 0, so a default value reads as Unknown.
 */
using System;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public enum JalderiaTransportOpCode : uint
	{
		Unknown = 0,
		Read = 1,
		Write = 2,
		IoCtl = 3,
		IoCtlX = 4,
		GetChangedBlocks = 5,
	};
}
