/*
 * Serializable hardware snapshot: mbsn string, CPU count, type and speed, RAM size, and volume and
 * network lists.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaHardwareInfo
	{
		public string mbsn;

		// CPU информация
		public int CpuCount;
		public string CpuType;
		public int CpuSpeed;

		// информация об оперативной памяти
		public UInt64 RamSize;

		// тома и сетевые интерфейсы
		public List<JalderiaVolumeInfo> Volumes;
		/// <summary>
		/// Both lists are reference types, so a default struct holds null here until assigned.
		/// </summary>
		public List<JalderiaNetworkInfo> Networks;
	};

}
