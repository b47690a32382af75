/*
 * Marks a method with four boolean flags for asynchronous calling.
 */
using System;

namespace Rebex
{
	[AttributeUsage(AttributeTargets.Method)]
	internal class AsyncMethodAttribute : Attribute
	{
		public bool IgnoreReturnType;

		public bool EventBasedStyle;

		public bool OldStyleOnly;

		public bool BothStyles;
	}
}
