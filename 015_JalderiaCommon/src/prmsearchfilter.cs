/*
 * Search filter conditions: a field given by long id or generic TField, an operator bit set and an
 * object array of values.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaSearchFilter
	{
		public long fieldId;
		public JalderiaSearchFilterOperator filterOperator;
		public object[] values;
	};

	[Serializable]
	public struct JalderiaSearchFilter<TField>
	{
		public TField field;
		public JalderiaSearchFilterOperator filterOperator;
		public object[] values;
	};

	/// <summary>
	/// Operators are single bits, so they can be combined, e.g. Not | Equal = 0x3.
	/// </summary>
	[Serializable]
	[Flags]
	public enum JalderiaSearchFilterOperator
	{
		Not				= 0x0001,
		Equal			= 0x0002,
		LessThan		= 0x0004,
		GreaterThan		= 0x0008,
		In				= 0x0010,
		Between			= 0x0020,
		Like			= 0x0040,
		BitSet			= 0x0080,
	}
}
