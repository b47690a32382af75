/*
 * Serializable storage statistics: Int64 catalog and session counts, free, total and data sizes,
 * plus string-keyed per-catalog dictionaries.
 */
using System;
using System.Collections.Generic;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaStorageStatistics
	{
		public Int64 catalogCount;
		public Int64 sessionCount;
		public Dictionary<string, Int64> sessionCountByCatalog;
		public Int64 freeSpace;
		public Int64 totalSpace;
		public Int64 dataSize;
		public Dictionary<string, Int64> dataSizeByCatalog;
	};
}
