using System;
using System.Net.Sockets;
using System.Security.Permissions;

namespace Rebex.Net
{
    /// <summary>
    /// ProxySocket exception.
    /// </summary>
    [Serializable]
    public class ProxySocketException : NetworkSessionException
    {
        /// <summary>
        /// Key for error dictionary property keys.
        /// </summary>
        private const string StatusKey = "ProxyStatus";

        /// <summary>
        /// Key for error dictionary property keys.
        /// </summary>
        private const string ErrorCodeKey = "ErrorCode";

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySocketException"/> class with serialized data.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected ProxySocketException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySocketException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="status">The error code that represent the actual error.</param>
        /// <param name="errorCode">The System.Net.Sockets.SocketException error code.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference (Nothing), the current exception is raised in a catch block that handles the inner exception.</param>
        internal ProxySocketException(string message, ProxySocketExceptionStatus status, int errorCode, Exception innerException)
            : base(message, innerException)
        {
            // Setting Status also updates the base session status.
            this.Status = status;
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySocketException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="status">The error code that represent the actual error.</param>
        /// <param name="errorCode">The System.Net.Sockets.SocketException error code.</param>
        internal ProxySocketException(string message, ProxySocketExceptionStatus status, int errorCode)
            : base(message)
        {
            this.Status = status;
            this.ErrorCode = errorCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySocketException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="status">The error code that represent the actual error.</param>
        public ProxySocketException(string message, ProxySocketExceptionStatus status)
            : base(message)
        {
            // No error code is set here, so ErrorCode reads 0.
            this.Status = status;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySocketException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="status">The error code that represent the actual error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference (Nothing), the current exception is raised in a catch block that handles the inner exception.</param>
        public ProxySocketException(string message, ProxySocketExceptionStatus status, Exception innerException)
            : base(message, innerException)
        {
            this.Status = status;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySocketException"/> class with the specified socket exception.
        /// </summary>
        /// <param name="e">The <see cref="System.Net.Sockets.SocketException"/> instance.</param>
        public ProxySocketException(SocketException e)
            : this(PU.A(e), GetStatus(e), e)
        {
            // The chained constructor already set Status from GetStatus, so only the error code is
            // added here.
            this.ErrorCode = e.ErrorCode;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProxySocketException"/> class with the specified socket exception.
        /// </summary>
        /// <param name="e">The <see cref="System.Net.Sockets.SocketException"/> instance.</param>
        /// <param name="status">The status.</param>
        internal ProxySocketException(SocketException e, ProxySocketExceptionStatus status)
            : this(PU.A(e), status, e)
        {
            // The caller's status takes precedence over GetStatus. For example, a 10053 error
            // passed with ConnectFailure reports ConnectFailure, not ConnectionClosed.
            this.ErrorCode = e.ErrorCode;
        }

        /// <summary>
        /// Gets the <see cref="Rebex.Net.ProxySocketExceptionStatus"/> of the error that occurred.
        /// </summary>
        public ProxySocketExceptionStatus Status
        {
            get
            {
                // Data returns null for a missing key, so an exception whose status was never set
                // reports UnclassifiableError.
                if (this.Data[ProxySocketException.StatusKey] is ProxySocketExceptionStatus)
                {
                    return (ProxySocketExceptionStatus)this.Data[ProxySocketException.StatusKey];
                }
                else
                {
                    return ProxySocketExceptionStatus.UnclassifiableError;
                }

            }
            set
            {
                // Kept in the Data dictionary rather than a field, so it travels with the
                // exception's serialized data.
                this.Data[ProxySocketException.StatusKey] = value;
                // Every assignment maps the new value onto the base status so the two stay in
                // step.
                UpdateBaseStatus();
            }
        }

        public int ErrorCode
        {
            get
            {
                // 0 means no socket error code was recorded, as with exceptions built from a
                // message alone.
                if (this.Data[ProxySocketException.ErrorCodeKey] is int)
                {
                    return (int)(this.Data[ProxySocketException.ErrorCodeKey]);
                }
                else
                {
                    return 0;
                }

            }
            set
            {
                this.Data[ProxySocketException.ErrorCodeKey] = value;
            }
        }

        private static ProxySocketExceptionStatus GetStatus(SocketException error)
        {
            // Only these error codes get a specific status. For example, 10061 gives
            // ConnectFailure, which UpdateBaseStatus turns into
            // NetworkSessionExceptionStatus.ConnectFailure.
            switch (error.ErrorCode)
            {
                case 10051:
                case 10060:
                case 10061:
                case 10064:
                case 10065:
                    return ProxySocketExceptionStatus.ConnectFailure;

                case 10053:
                    return ProxySocketExceptionStatus.ConnectionClosed;

                case 10057:
                    return ProxySocketExceptionStatus.NotConnected;

                // Any other code, including 0, falls back to SocketError.
                default:
                    return ProxySocketExceptionStatus.SocketError;
            }
        }

        public static string GetSocketExceptionMessage(
            SocketException error)
        {
            // Produces the same message text that the SocketException constructors use.
            return PU.A(error);
        }

        private void UpdateBaseStatus()
        {
            // Several proxy statuses collapse into one session status. For example, NotConnected
            // becomes ConnectFailure and ReceiveFailure becomes ServerProtocolViolation.
            switch (this.Status)
            {
                case ProxySocketExceptionStatus.ConnectFailure:
                case ProxySocketExceptionStatus.NotConnected:
                    base.Status = NetworkSessionExceptionStatus.ConnectFailure;
                    return;

                case ProxySocketExceptionStatus.ConnectionClosed:
                    base.Status = NetworkSessionExceptionStatus.ConnectionClosed;
                    return;

                case ProxySocketExceptionStatus.SocketError:
                    base.Status = NetworkSessionExceptionStatus.SocketError;
                    return;

                case ProxySocketExceptionStatus.NameResolutionFailure:
                case ProxySocketExceptionStatus.ProxyNameResolutionFailure:
                    base.Status = NetworkSessionExceptionStatus.NameResolutionFailure;
                    return;

                case ProxySocketExceptionStatus.ProtocolError:
                    base.Status = NetworkSessionExceptionStatus.ProtocolError;
                    return;

                case ProxySocketExceptionStatus.ReceiveFailure:
                case ProxySocketExceptionStatus.ServerProtocolViolation:
                    base.Status = NetworkSessionExceptionStatus.ServerProtocolViolation;
                    return;

                case ProxySocketExceptionStatus.UnclassifiableError:
                    base.Status = NetworkSessionExceptionStatus.UnclassifiableError;
                    return;

                case ProxySocketExceptionStatus.AsyncError:
                    base.Status = NetworkSessionExceptionStatus.AsyncError;
                    return;

                // A send retry timeout is reported to the session as a plain Timeout.
                case ProxySocketExceptionStatus.SendRetryTimeout:
                    base.Status = NetworkSessionExceptionStatus.Timeout;
                    return;

                // Any status not listed here maps to UnclassifiableError.
                default:
                    base.Status = NetworkSessionExceptionStatus.UnclassifiableError;
                    return;
            }
        }
    }
}
