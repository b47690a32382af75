/*
 * Report settings: file formats with Html = 0, report kinds with Unknown = 0, and parameters
 * combining type, template bytes and format.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public enum JalderiaReportFileFormat
	{
		Html,
		Pdf,
		Xml,
		Xls,
	}

	[Serializable]
	public enum JalderiaReportType
	{
		Unknown,
		Directory,
		Computer,
		Policy,
		Storage,
		EsxVm,
	}

	[Serializable]
	public struct JalderiaReportParameters
	{
		public JalderiaReportType reportType;
		public byte[] template;
		public JalderiaReportFileFormat fileFormat;
	}
}
