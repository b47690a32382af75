// Stand-in for Windows PowerShell's System.Management.Automation: written from the callers in
// 017_ELLEDEXMonitorPowerShellWrapper, with only the members they call.
using System;

namespace System.Management.Automation
{
	/// <summary>One object of a pipeline's output.</summary>
	public class PSObject
	{
		public PSObject(object obj) { BaseObject = obj; }

		public object BaseObject { get; private set; }

		public PSMemberInfoCollection Properties { get; } = new PSMemberInfoCollection();

		public override string ToString() { return BaseObject.ToString(); }
	}

	/// <summary>A snap-in could not be loaded.</summary>
	public class PSSnapInException : Exception
	{
		public PSSnapInException(string message) : base(message) { }
	}
}
