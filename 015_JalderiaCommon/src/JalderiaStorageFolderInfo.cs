/*
 * Serializable storage folder entry: name, display text, an arbitrary tag object, an addressable
 * flag and folderCount.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaStorageFolderInfo
	{
		public string name;
		public string text;
		public object tag;
		public bool addressable;
		public int folderCount;
	};

}
