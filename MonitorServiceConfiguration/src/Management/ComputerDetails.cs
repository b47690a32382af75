using System.Collections.Generic;

namespace MonitorAgent.Monitor.Service.Configuration.Management
{
	public static class PrintersManager
	{
		public static bool HasPrinters()
		{
			return System.Drawing.Printing.PrinterSettings.InstalledPrinters.Count > 0;
		}
	}

	/// <summary>
	/// The Active Directory domain this computer belongs to, if any.
	/// </summary>
	public static class Factory
	{
		/// <summary>
		/// The distinguished name of the computer's domain, or null outside a domain.
		/// </summary>
		public static string GetADInfo()
		{
			try
			{
				using (System.DirectoryServices.ActiveDirectory.Domain domain = System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain())
				{
					return "DC=" + domain.Name.Replace(".", ",DC=");
				}
			}
			catch (System.Exception)
			{
				return null;
			}
		}

		public static Interfaces.IADManager GetADManager()
		{
			if (GetADInfo() == null)
			{
				return null;
			}
			List<ADDomain> domains = new List<ADDomain>();
			using (System.DirectoryServices.ActiveDirectory.Forest forest = System.DirectoryServices.ActiveDirectory.Forest.GetCurrentForest())
			{
				foreach (System.DirectoryServices.ActiveDirectory.Domain domain in forest.Domains)
				{
					domains.Add(new ADDomain(domain.Name, domain.DomainMode.ToString()));
				}
			}
			return new ADManager(domains.ToArray());
		}

		private class ADManager : Interfaces.IADManager
		{
			private readonly ADDomain[] domains;

			public ADManager(ADDomain[] domains)
			{
				this.domains = domains;
			}

			public ADDomain[] Domains
			{
				get { return domains; }
			}
		}
	}

	public class ADDomain
	{
		public readonly string Name;

		public readonly string Mode;

		public ADDomain(string name, string mode)
		{
			Name = name;
			Mode = mode;
		}
	}
}

namespace MonitorAgent.Monitor.Service.Configuration.Management.Interfaces
{
	public interface IADManager
	{
		ADDomain[] Domains { get; }
	}

	public interface IIISManager
	{
	}
}
