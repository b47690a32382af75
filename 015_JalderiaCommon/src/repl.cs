/*
 * Block size with algorithm Guids, and a transmit type whose Send = 1 leaves zero unnamed.
 */
using System;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	public struct JalderiaReblParams
	{
		public int blockSize;
		public Guid[] algorithm;
	};

	[Serializable]
	public enum JalderiaTransmitType
	{
		Send = 1,
		Receive,
	};

}
