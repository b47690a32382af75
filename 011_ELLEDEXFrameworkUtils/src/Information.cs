using System.Reflection;

namespace MonitorAgent.Framework.Utils
{
	public static class Information
	{
		/// <summary>
		/// The version of the running program.
		/// </summary>
		public static System.Version Version
		{
			get { return (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version; }
		}
	}
}
