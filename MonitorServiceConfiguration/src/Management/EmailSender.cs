using System;
using System.Net;
using System.Net.Mail;

namespace MonitorAgent.Monitor.Service.Configuration.Management
{
	/// <summary>
	/// Sends notification e-mails through an SMTP server.
	/// </summary>
	public class EmailSender
	{
		private readonly string host;
		private readonly int port;
		private readonly bool useSsl;
		private readonly string username;
		private readonly string password;
		private readonly string fromAddress;
		private readonly string fromName;

		public bool UseAsyncSending = true;

		public EmailSender(string host, int port, bool useSsl, string username, string password, string fromAddress, string fromName)
		{
			this.host = host;
			this.port = port;
			this.useSsl = useSsl;
			this.username = username;
			this.password = password;
			this.fromAddress = fromAddress;
			this.fromName = fromName;
		}

		/// <summary>
		/// Sends one message; returns the failure, or null when the message was sent (or queued,
		/// when sending asynchronously).
		/// </summary>
		public Exception Send(string toAddress, string toName, string subject, string body)
		{
			try
			{
				SmtpClient client = new SmtpClient(host, port);
				client.EnableSsl = useSsl;
				if (!string.IsNullOrEmpty(username))
				{
					client.Credentials = new NetworkCredential(username, password);
				}
				MailMessage message = new MailMessage(new MailAddress(fromAddress, fromName), new MailAddress(toAddress, toName));
				message.Subject = subject;
				message.Body = body;
				if (UseAsyncSending)
				{
					client.SendAsync(message, null);
				}
				else
				{
					client.Send(message);
				}
				return null;
			}
			catch (Exception ex)
			{
				return ex;
			}
		}
	}

	/// <summary>
	/// An Exchange mailbox to check, reached through the Exchange management shell of its version.
	/// </summary>
	public class Exchange
	{
		private readonly Types.ExchangeServerVersion version;
		private readonly string principalName;

		public Exchange(Types.ExchangeServerVersion version, string principalName, string emailName, System.Security.SecureString password)
		{
			this.version = version;
			this.principalName = principalName;
		}

		/// <summary>
		/// Fails when the management shell of the mailbox's Exchange version is not installed here.
		/// </summary>
		public void TestConnectivity()
		{
			string shell = Environment.ExpandEnvironmentVariables(@"%ExchangeInstallPath%\bin\RemoteExchange.ps1");
			if (!System.IO.File.Exists(shell))
			{
				throw new InvalidOperationException("The Exchange " + version + " management shell is not installed on this computer, so the mailbox of " + principalName + " cannot be checked.");
			}
		}
	}
}
