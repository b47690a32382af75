using System;

using ELLEDEX.Monitor.CloudManagement.Azure.API.Proxy.VM;

namespace ELLEDEX.Monitor.CloudManagement.Azure.Types
{
    /// <summary>
    /// Represents an exception that may be thrown during communication with Azure APIs.
    /// </summary>
    public class AzureCommunicationException : Exception
    {
        /// <summary>
        /// innerException must not be null, because Message reads InnerException.Message and would
        /// throw on a null.
        /// </summary>
        internal AzureCommunicationException(String message, Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Message about the exception.
        /// </summary>
        public override string Message
        {
            get
            {
                // Exact string comparison with the text of the inner exception; any change to that
                // text falls through to the normal message.
                if (InnerException.Message == "The HTTP request was forbidden with client authentication scheme 'Anonymous'.")
                    return "Azure rejected the connection details.";
                else
                    return base.Message;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return "[AzureCommunicationException] " + Message;
        }
    }
}
