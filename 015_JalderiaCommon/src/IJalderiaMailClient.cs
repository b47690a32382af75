using System.Collections.Generic;
using System.Net.Mail;

namespace Jalderia.Common
{
    /// <summary>
    /// The interface specifies functionality for Mail client.
    /// </summary>
    public interface IJalderiaMailClient
    {
        #region Interface IJalderiaMailClient Members

        /// <summary>
        /// Send message in SMTP protocol.
        /// </summary>
        /// <param name="recipients">List of recipients. Must be a non-empty string.</param>
        /// <param name="subject">Message subject.</param>
        /// <param name="body">Message body.
        /// Could be formatted in html by using standard html tags.</param>
        void Send(string recipients, string subject, string body);
        /// <summary>
        /// Send MailMessage.
        /// </summary>
        /// <param name="message">MailMessage being sent.</param>
        void Send(MailMessage message);

        #endregion
    }
}
