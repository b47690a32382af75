using System;
using System.Management.Automation;
using ELLEDEX.Monitor.PowerShellWrapper;

// Usage: PowerShellWrapperExample terminal COMMAND
//        PowerShellWrapperExample exchange2007|exchange2010 COMMAND
//        PowerShellWrapperExample impersonate DOMAIN USER PASSWORD COMMAND
class Program
{
	static int Main(string[] args)
	{
		PowerShellModule module = args[0] == "exchange2007" ? new ExchangeModule(ExchangeVersion.EXCHANGE2007)
			: args[0] == "exchange2010" ? new ExchangeModule(ExchangeVersion.EXCHANGE2010)
			: (PowerShellModule)new TerminalModule();
		if (args[0] == "impersonate")
			module.SetupImpersonation(args[1], args[2], args[3]);
		try
		{
			foreach (PSObject result in module.Execute(args[args.Length - 1]))
				Console.Write(result);
			return 0;
		}
		catch (Exception ex)
		{
			Console.WriteLine(ex.GetType().Name + ": " + ex.Message);
			return 1;
		}
		finally
		{
			((IDisposable)module).Dispose();
		}
	}
}
