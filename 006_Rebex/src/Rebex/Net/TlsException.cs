using System;
using System.Runtime.Serialization;

namespace Rebex.Net
{
	/// <summary>
	/// The exception that is thrown when a TLS error occurs in an SSL or TLS protocol implementation.
	/// </summary>
	[Serializable]
	public class TlsException : NetworkSessionException
	{
		private const string AlertKey = "TlsAlert";
		private const string IsRemoteKey = "TlsIsRemote";
		private const string IsFatalKey = "TlsIsFatal";

		private const string DataKey = "TlsData";

		/// <summary>
		/// TLS protocol serialization constructor.
		/// </summary>
		/// <param name="info">
		/// The object that holds the serialized object data.
		/// </param>
		/// <param name="context">
		/// The contextual information about the source or destination.
		/// </param>
		public TlsException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// The message says "Fatal" even when the level passed in is not fatal.
		/// </summary>
		internal TlsException(AlertLevel level, AlertDescription description)
			: this(level, description, GetLocalMessage(description), null)
		{
		}
		internal TlsException(AlertDescription description, Exception inner)
			: this(AlertLevel.Fatal, description, GetLocalMessage(description), inner)
		{
		}
		internal TlsException(AlertDescription description)
			: this(AlertLevel.Fatal, description, GetLocalMessage(description), null)
		{
		}
		/// <summary>
		/// The caller supplies the message; the level is always Fatal.
		/// </summary>
		internal TlsException(AlertDescription description, string baseMessage)
			: this(AlertLevel.Fatal, description, baseMessage, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <b>TlsException</b> class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public TlsException(string message)
			: this(message, null)
		{
		}

		/// <summary>
		/// Carries no alert, so ProtocolCode and ProtocolMessage stay unset; only the origin and
		/// Status are recorded.
		/// </summary>
		internal TlsException(bool remote, string message)
			: this(message, null)
		{
			this.IsRemote = remote;
		}
		/// <summary>
		/// Every alert-based constructor ends up here; the alert is always set and the failure is
		/// counted as local.
		/// </summary>
		internal TlsException(AlertLevel level, AlertDescription description, string message, Exception inner)
			: base(message, inner)
		{
			this.Alert = new Alert(level, description);
			this.IsRemote = false;
		}

		/// <summary>
		/// Initializes a new instance of the <b>TlsException</b> class with a specified error message
		/// and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="inner">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
		public TlsException(string message, Exception inner)
			: base(message, inner)
		{
			// Copies alert, origin and extra data from a wrapped TlsException, so rewrapping keeps
			// ProtocolCode, ProtocolMessage and Status the same as the inner exception's.
			TlsException te = inner as TlsException;

			if (te == null)
			{
				this.Alert = null;
				this.IsRemote = false;
			}
			else
			{
				this.Alert = te.Alert;
				this.IsRemote = te.IsRemote;
				object data = te.Data[DataKey];
				if (data != null)
				{
					this.Data[DataKey] = data;
				}
			}
		}

		/// <summary>
		/// State is kept in Data, not in fields, so only the base serialization constructor is
		/// needed to bring it back.
		/// </summary>
		internal Alert Alert
		{
			get
			{
				return Data[AlertKey] as Alert;
			}
			set
			{
				// A null value clears ProtocolCode and ProtocolMessage but leaves any alert
				// already stored in Data, so the getter still returns the earlier alert.
				if (value != null)
				{
					Data[AlertKey] = value;
					Data[IsFatalKey] = value.IsFatal;
					// The code is the alert description's byte value in invariant digits; a
					// description of 40 gives "40".
					ProtocolCode = ((byte)value.Description).ToString(System.Globalization.CultureInfo.InvariantCulture);
					ProtocolMessage = AlertDescriptionToString((AlertDescription)value.Description);
				}
				else
				{
					ProtocolCode = null;
					ProtocolMessage = null;
				}
			}
		}
		
		/// <summary>
		/// Setting this also sets Status: ProtocolError when the other side caused the failure,
		/// OperationFailure otherwise.
		/// </summary>
		internal bool IsRemote
		{
			get
			{
				object o = Data[IsRemoteKey];
				// Reads false when no value has been stored yet.
				return (o is bool) && (bool)o;
			}
			set
			{
				Data[IsRemoteKey] = value;
				if (value)
				{
					Status = NetworkSessionExceptionStatus.ProtocolError;
				}
				else
				{
					Status = NetworkSessionExceptionStatus.OperationFailure;
				}
			}
		}
		/// <summary>
		/// Several returned names end in a trailing space, which then appears in ProtocolMessage
		/// and in local messages; values not listed map to "UnknownError".
		/// </summary>
		private static string AlertDescriptionToString(AlertDescription description)
		{
			switch (description)
			{
				case AlertDescription.CloseNotify: return "CloseNotify";
				case AlertDescription.UnexpectedMessage: return "UnexpectedMessage";
				case AlertDescription.BadRecordMac: return "BadRecordMac ";
				case AlertDescription.DecryptionFailed: return "DecryptionFailed ";
				case AlertDescription.RecordOverflow: return "RecordOverflow ";
				case AlertDescription.DecompressionFailure: return "DecompressionFailure ";
				case AlertDescription.HandshakeFailure: return "HandshakeFailure ";
				case AlertDescription.NoCertificate: return "NoCertificate";
				case AlertDescription.BadCertificate: return "BadCertificate ";
				case AlertDescription.UnsupportedCertificate: return "UnsupportedCertificate ";
				case AlertDescription.CertificateRevoked: return "CertificateRevoked ";
				case AlertDescription.CertificateExpired: return "CertificateExpired ";
				case AlertDescription.CertificateUnknown: return "CertificateUnknown ";
				case AlertDescription.IllegalParameter: return "IllegalParameter ";
				case AlertDescription.UnknownCa: return "UnknownCa";
				case AlertDescription.AccessDenied: return "AccessDenied ";
				case AlertDescription.DecodeError: return "DecodeError";
				case AlertDescription.DecryptError: return "DecryptError ";
				case AlertDescription.ExportRestriction: return "ExportRestriction";
				case AlertDescription.ProtocolVersion: return "ProtocolVersion";
				case AlertDescription.InsufficientSecurity: return "InsufficientSecurity ";
				case AlertDescription.InternalError: return "InternalError";
				case AlertDescription.UserCanceled: return "UserCanceled ";
				case AlertDescription.NoRenegotiation: return "NoRenegotiation";
				default: return "UnknownError";
			}
		}

		private static string GetLocalMessage(AlertDescription description)
		{
			return String.Format(
				"Fatal error '{0}' has been encountered on the local connection end.",
				AlertDescriptionToString(description));
		}

		/// <summary>
		/// Lets callers override the Status that setting IsRemote chose; call it after IsRemote is
		/// set, or the next IsRemote set replaces it.
		/// </summary>
		internal void SetStatus(NetworkSessionExceptionStatus status)
		{
			this.Status = status;
		}
	}
}
