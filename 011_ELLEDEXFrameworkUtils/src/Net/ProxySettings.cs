namespace MonitorAgent.Framework.Utils.Net
{
	/// <summary>
	/// A web proxy and the account to sign in to it with.
	/// </summary>
	public class ProxySettings
	{
		public readonly string Host;

		public readonly int Port;

		public readonly string Username;

		public readonly string Password;

		public ProxySettings(string host, int port, string username, string password)
		{
			Host = host;
			Port = port;
			Username = username;
			Password = password;
		}
	}
}
