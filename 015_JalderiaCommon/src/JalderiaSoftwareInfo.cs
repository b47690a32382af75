using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	/// <summary>
	/// OS, time zone, domain and installed applications of a machine.
	/// </summary>
	[Serializable]
	public struct JalderiaSoftwareInfo
	{
		// информация о текущем OS
		public OperatingSystem operatingSystem;
		// 32 или 64 bit
		public bool is64BitOperatingSystem;
		// рабочая станция ? или сервер ?
		public bool isWorkStation;
		// временная зона сервера
		public TimeZoneInfo timeZoneInfo;
		// Домен или рабочая группа, к которой принадлежит машина
		public string domain;
		public string workgroup;
		// Информация об установленных приложениях
		public JalderiaApplicationInfo[] applications;
		public OsVersion osVersion;
	};

}
