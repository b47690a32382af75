using System.Security.Cryptography;
using System.Text;

namespace MonitorAgent.Framework.Utils
{
	public static class Encryption
	{
		/// <summary>
		/// The MD5 hash of the text followed by the key, as lower-case hexadecimal.
		/// </summary>
		public static string HashStringMD5(string text, string key)
		{
			using (MD5 md5 = MD5.Create())
			{
				StringBuilder hex = new StringBuilder();
				foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text + key)))
				{
					hex.Append(b.ToString("x2"));
				}
				return hex.ToString();
			}
		}
	}
}
