/*
 * Policy report properties with implicit values from Name = 0, so reordering members changes their
 * numbers.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	public enum JalderiaPolicyReportProperty
	{
		Name,
		Type,
		BackupItems,
		Linked,
		Regular,
		Computers,
		EventStatus,
		LastDuration,
		LastFinishedTime,
		LastState,
		RuleTypes,
	}
}
