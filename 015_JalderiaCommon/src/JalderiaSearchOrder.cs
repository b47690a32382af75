/*
 * Two serializable sort keys: one names its field by long fieldId, the generic one by a TField
 * value.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	[Serializable]
	public struct JalderiaSearchOrder
	{
		public long fieldId;
		public bool ascendant;
	};

	[Serializable]
	public struct JalderiaSearchOrder<TField>
	{
		public TField field;
		public bool ascendant;
	};
}
