using System.Reflection;

namespace ELLEDEX.Monitor.Service.Configuration
{
	/// <summary>
	/// The product settings of the build in use: its name, web site and support address, and whether
	/// new accounts may be created from the agent.
	/// </summary>
	public class CustomerSettings
	{
		public static readonly CustomerSettings ACTIVE_CONFIGURATION = new CustomerSettings("PC Monitor", "http://localhost/", "support@localhost", true);

		public readonly string AppName;

		public readonly string WebSite;

		public readonly string SupportEmail;

		public readonly bool AllowAccountCreation;

		private CustomerSettings(string appName, string webSite, string supportEmail, bool allowAccountCreation)
		{
			AppName = appName;
			WebSite = webSite;
			SupportEmail = supportEmail;
			AllowAccountCreation = allowAccountCreation;
		}
	}

	/// <summary>
	/// The version of the running program.
	/// </summary>
	public static class ReleaseVersion
	{
		public static string CurrentVersionText
		{
			get
			{
				System.Version version = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version;
				return version.Major + "." + version.Minor + "." + version.Build;
			}
		}
	}
}
