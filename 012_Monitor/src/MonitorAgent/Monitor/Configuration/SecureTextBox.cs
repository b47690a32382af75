using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace MonitorAgent.Monitor.Configuration
{
    /// <summary>
    /// A password box whose value is handed over as a SecureString.
    /// </summary>
    public class SecureTextBox : TextBox
    {
        public SecureTextBox()
        {
            this.UseSystemPasswordChar = true;
        }

        public SecureString SecureText
        {
            get { return SetSecureString(this.Text); }
            set { this.Text = GetSecureText(value); }
        }

        public static string GetSecureText(SecureString secure)
        {
            if (secure == null)
            {
                return string.Empty;
            }
            System.IntPtr text = Marshal.SecureStringToGlobalAllocUnicode(secure);
            try
            {
                return Marshal.PtrToStringUni(text);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(text);
            }
        }

        public static SecureString SetSecureString(string text)
        {
            SecureString secure = new SecureString();
            foreach (char c in text ?? string.Empty)
            {
                secure.AppendChar(c);
            }
            secure.MakeReadOnly();
            return secure;
        }
    }
}
