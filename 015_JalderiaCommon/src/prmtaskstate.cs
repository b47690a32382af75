/*
 * Task vocabulary: commands sent to tasks, a state bit set, and progress counter units.
 */
using System;
using Microsoft.Win32;

using Jalderia.Common;

//---------------------------------------------------------------------------
namespace Jalderia.Common
{
	// Enum with commands of task management
	[Serializable]
	public enum JalderiaTaskCommand
	{
		/// <summary>
		/// Submit is 0, so a default command value means Submit.
		/// </summary>
		Submit,
		Pause,
		Cancel,
		Continue,
		Commit,
		Run,
		Wait,
		Retry,
		Revert,
		Expire,
		Finish,
		Fail,
	};

	// Enum with states of task
	[Serializable]
	[Flags]
	public enum JalderiaTaskState
	{
		/// <summary>
		/// Created is 0, so it is the default and cannot be tested as a bit; other states combine,
		/// e.g. Running | CancelPending = 0x102.
		/// </summary>
		Created				= 0x0000,
		Submitted			= 0x0001,
		Running				= 0x0002,
		Finished			= 0x0004,
		Retrying			= 0x0008,
		CancelPending		= 0x0100,
		PausePending		= 0x0200,
		ContinuePending		= 0x0400,
		Dequeued			= 0x0800,
		Canceled			= 0x1000,
		Expired				= 0x2000,
		Paused				= 0x4000,
		Failed				= 0x8000,
	};

	[Serializable]
	public enum JalderiaTaskProgressCounterType
	{
		Percents,
		Steps,
		Units,
		Bytes,
		Seconds,
	};

}
