/*
 * Criteria for policy and storage report filters; both enums number members implicitly from zero,
 * so order fixes each value.
 */
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	public enum JalderiaPolicyReportFilterCriterion
	{
		Policies,
		Computers,
		PolicyType,
		RuleType,
		EventStatus,
		Regular,
		Linked,
		LastState,
		LastDurationMoreThen,
		LastDurationLessThen,
		LastFinishedTimeBefore,
		LastFinishedTimeAfter,
	}

	public enum JalderiaStorageReportFilterCriterion
	{
		Storages,
		MediumType,
	}
}
