using System;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Reflection;
using ELLEDEX.Monitor.PowerShellWrapper;
using Xunit;

public class PowerShellWrapperTests
{
	[Fact]
	public void TerminalReturnsTheCommandsTextAsOneString()
	{
		var terminal = new TerminalModule();
		var results = terminal.Execute("echo one; echo two");
		Assert.Equal("one\ntwo\n", Assert.Single(results).ToString());
		terminal.Dispose();
		Assert.Null(typeof(TerminalModule).GetField("_runspace", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(terminal));
	}

	[Fact]
	public void ExchangeReportsTheMissingSnapInOfEachVersion()
	{
		var e2007 = Assert.Throws<PSSnapInException>(() => new ExchangeModule(ExchangeVersion.EXCHANGE2007).Execute("Get-Mailbox"));
		var e2010 = Assert.Throws<PSSnapInException>(() => new ExchangeModule(ExchangeVersion.EXCHANGE2010).Execute("Get-Mailbox"));
		Assert.Contains("Microsoft.Exchange.Management.PowerShell.Admin", e2007.Message);
		Assert.Contains("Microsoft.Exchange.Management.PowerShell.E2010", e2010.Message);
	}

	// No Exchange snap-in here, so the module is handed the runspace it would have opened.
	[Fact]
	public void ExchangeRunsItsCommandsUnderTheImpersonatedAccount()
	{
		var exchange = new ExchangeModule(ExchangeVersion.EXCHANGE2010);
		FieldInfo runspace = typeof(ExchangeModule).GetField("_runspace", BindingFlags.NonPublic | BindingFlags.Instance);
		runspace.SetValue(exchange, RunspaceFactory.CreateRunspace(null));
		exchange.SetupImpersonation("CORP", "bob", "secret");
		Assert.Equal("LogonUser failed with error code : 1326", Assert.Throws<Exception>(() => exchange.Execute("echo hi")).Message);
		((PowerShellModule)exchange).Dispose();
		Assert.Null(runspace.GetValue(exchange));
	}

	// Needs the advapi32 stand-in (stubs/advapi32) installed, as .ci/run does.
	[Fact]
	public void ImpersonationFailsAtLogonUntilRemoved()
	{
		var terminal = new TerminalModule();
		terminal.SetupImpersonation("CORP", "bob", "secret");
		var ex = Assert.Throws<Exception>(() => terminal.Execute("echo hi"));
		Assert.Equal("LogonUser failed with error code : 1326", ex.Message);
		terminal.RemoveImpersonation();
		Assert.Equal("hi\n", terminal.Execute("echo hi")[0].ToString());
	}
}
