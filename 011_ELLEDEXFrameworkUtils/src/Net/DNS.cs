using System.Net.Mail;

namespace MonitorAgent.Framework.Utils.Net
{
	public static class DNS
	{
		/// <summary>
		/// True for a single address of the form name@domain.
		/// </summary>
		public static bool IsValidEmailAddress(string address)
		{
			try
			{
				MailAddress mailAddress = new MailAddress(address);
				return mailAddress.Address == address && mailAddress.Host.Length > 0;
			}
			catch (System.FormatException)
			{
				return false;
			}
		}
	}
}
