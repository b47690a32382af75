using System.Resources;

namespace Rebex.Net
{
	internal class Resources
	{
		/// <summary> Cannot change parameters that are being used for a socket at the moment. </summary>
		public const string ParametersInUse = "Cannot change parameters that are being used for a socket at the moment.";

		/// <summary> End{0} was already called for this operation. </summary>
		public const string EndAlreadyCalled = "End{0} was already called for this operation.";

		/// <summary> Only stream sockets are supported. </summary>
		public const string OnlyStreamSockets = "Only stream sockets are supported.";

		/// <summary> Non-blocking sockets are not supported. </summary>
		public const string NonBlockingNotSupported = "Non-blocking sockets are not supported.";

		/// <summary> Only TCP sockets are supported. </summary>
		public const string OnlyTcpSockets = "Only TCP sockets are supported.";

		/// <summary> Unable to listen on a secured socket. </summary>
		public const string CannotListenOnSecuredSocket = "Unable to listen on a secured socket.";

		/// <summary> Socket is already secured. </summary>
		public const string SocketAlreadySecured = "Socket is already secured.";

		/// <summary> Socket has not been secured yet. </summary>
		public const string SocketNotSecured = "Socket has not been secured yet.";

		/// <summary> Certificate policy set to request client certificate, but no accepted certificate authorities were specified. </summary>
		public const string NoAcceptedAuthorities = "Certificate policy set to request client certificate, but no accepted certificate authorities were specified.";

		/// <summary> This session was already added into session cache. </summary>
		public const string SessionAlreadyCached = "This session was already added into session cache.";

		/// <summary> An exception in secure communication has occurred. </summary>
		public const string SecureCommunicationError = "An exception in secure communication has occurred.";

		/// <summary> Disallowed TLS/SSL protocol version. </summary>
		public const string DisallowedProtocolVersion = "Disallowed TLS/SSL protocol version.";

		/// <summary> Unsupported TLS/SSL protocol version. </summary>
		public const string UnsupportedProtocolVersion = "Unsupported TLS/SSL protocol version.";

		/// <summary> Unsupported cipher suite. </summary>
		public const string UnsupportedCipherSuite = "Unsupported cipher suite.";

		/// <summary> Unsupported MAC algorithm. </summary>
		public const string UnsupportedMacAlgorithm = "Unsupported MAC algorithm.";

		/// <summary> Unsupported entity. </summary>
		public const string UnsupportedEntity = "Unsupported entity.";

		/// <summary> At least one of available TLS/SSL protocol versions must be specified. </summary>
		public const string NoProtocolVersionSpecified = "At least one of available TLS/SSL protocol versions must be specified.";

		/// <summary> At least one of available TLS/SSL cipher suites must be specified. </summary>
		public const string NoCipherSuiteSpecified = "At least one of available TLS/SSL cipher suites must be specified.";

		/// <summary> Received Finished, but the preceding ChangeCipherSpec was missing. </summary>
		public const string MissingChangeCipherSpec = "Received Finished, but the preceding ChangeCipherSpec was missing.";

		/// <summary> Received unknown handshake message. </summary>
		public const string UnknownHandshakeMessage = "Received unknown handshake message.";

		/// <summary> Invalid {0} message. </summary>
		public const string InvalidMessage = "Invalid {0} message.";

		/// <summary> Message with invalid SessionID. </summary>
		public const string InvalidSessionId = "Message with invalid SessionID.";

		/// <summary> Invalid Finished verify data. </summary>
		public const string InvalidFinishedVerifyData = "Invalid Finished verify data.";

		/// <summary> Client provided no supported cipher. </summary>
		public const string NoSupportedCipher = "Client provided no supported cipher.";

		/// <summary> Client only supports the deprecated SSL 2.0 protocol </summary>
		public const string ClientOnlySsl20 = "Client only supports the deprecated SSL 2.0 protocol";

		/// <summary> Received unexpected {0}. </summary>
		public const string UnexpectedMessage = "Received unexpected {0}.";

		/// <summary> Received unencrypted application data. </summary>
		public const string UnencryptedApplicationData = "Received unencrypted application data.";

		/// <summary> Received unsupported and deprecated SSL 2.0 message. </summary>
		public const string UnsupportedSsl20Message = "Received unsupported and deprecated SSL 2.0 message.";

		/// <summary> Secure connection was closed by the remote connection end. </summary>
		public const string ClosedByRemoteEnd = "Secure connection was closed by the remote connection end.";

		/// <summary> Socket was closed. </summary>
		public const string SocketClosed = "Socket was closed.";

		/// <summary> Invalid argument for End{0} method. </summary>
		public const string InvalidEndArgument = "Invalid argument for End{0} method.";

		/// <summary> An exception occurred in certificate verifier. </summary>
		public const string CertificateVerifierError = "An exception occurred in certificate verifier.";

		/// <summary> An exception occurred in certificate request handler. </summary>
		public const string CertificateRequestHandlerError = "An exception occurred in certificate request handler.";

		/// <summary> Server certificate was rejected by the verifier because it is bad. </summary>
		public const string CertificateBad = "Server certificate was rejected by the verifier because it is bad.";

		/// <summary> Server certificate was rejected by the verifier because it is unsupported. </summary>
		public const string CertificateUnsupported = "Server certificate was rejected by the verifier because it is unsupported.";

		/// <summary> Server certificate was rejected by the verifier because it is revoked. </summary>
		public const string CertificateRevoked = "Server certificate was rejected by the verifier because it is revoked.";

		/// <summary> Server certificate was rejected by the verifier because it has expired. </summary>
		public const string CertificateExpired = "Server certificate was rejected by the verifier because it has expired.";

		/// <summary> Server certificate was rejected by the verifier because of an unknown certificate authority. </summary>
		public const string CertificateUnknownAuthority = "Server certificate was rejected by the verifier because of an unknown certificate authority.";

		/// <summary> Server certificate was rejected by the verifier because the certificate's common name '{0}' does not match the hostname '{1}'. </summary>
		public const string CertificateNameMismatch = "Server certificate was rejected by the verifier because the certificate's common name '{0}' does not match the hostname '{1}'.";

		/// <summary> Server certificate was rejected by the verifier because of other problem. </summary>
		public const string CertificateOtherProblem = "Server certificate was rejected by the verifier because of other problem.";

		/// <summary> Unable to perform revocation check of the server certificate. </summary>
		public const string RevocationCheckFailed = "Unable to perform revocation check of the server certificate.";

		/// <summary> Received {0} from a client. </summary>
		public const string ReceivedFromClient = "Received {0} from a client.";

		/// <summary> Received {0} from a server. </summary>
		public const string ReceivedFromServer = "Received {0} from a server.";

		/// <summary> Received ServerHelloDone, but the certificate was not received from the server. </summary>
		public const string ServerCertificateNotReceived = "Received ServerHelloDone, but the certificate was not received from the server.";

		/// <summary> Received unexpected Certificate while negotiating anonymous cipher. </summary>
		public const string UnexpectedAnonymousCertificate = "Received unexpected Certificate while negotiating anonymous cipher.";

		/// <summary> Received ServerHelloDone, but another handshake is already pending. </summary>
		public const string HandshakeAlreadyPending = "Received ServerHelloDone, but another handshake is already pending.";

		/// <summary> Unable to verify ServerKeyExchange signature. </summary>
		public const string ServerKeyExchangeSignatureInvalid = "Unable to verify ServerKeyExchange signature.";

		/// <summary> Fatal error '{0}' has been reported by the remote connection end. </summary>
		public const string FatalErrorReported = "Fatal error '{0}' has been reported by the remote connection end.";

		/// <summary> ServerKeyExchange message was not sent by the server. </summary>
		public const string ServerKeyExchangeMissing = "ServerKeyExchange message was not sent by the server.";

		/// <summary> Invalid key length for exportable cipher. </summary>
		public const string InvalidExportKeyLength = "Invalid key length for exportable cipher.";

		/// <summary> Silent unprotect is not possible at the moment, because sending or receiving is in progress. </summary>
		public const string SilentUnprotectInProgress = "Silent unprotect is not possible at the moment, because sending or receiving is in progress.";

		/// <summary> The operation was not completed within the specified time limit. </summary>
		public const string OperationTimedOut = "The operation was not completed within the specified time limit.";

		/// <summary> Timeout is out of range of valid values. </summary>
		public const string TimeoutOutOfRange = "Timeout is out of range of valid values.";

		/// <summary> The chain is empty. </summary>
		public const string ChainEmpty = "The chain is empty.";

		/// <summary> The first certificate in the chain does not have an associated private key. </summary>
		public const string NoPrivateKey = "The first certificate in the chain does not have an associated private key.";

		/// <summary> The operation is not supported on the undelying socket type. </summary>
		public const string OperationNotSupported = "The operation is not supported on the undelying socket type.";

		/// <summary>
		/// The private constructor prevents instances. The class only supplies constants, which are
		/// reached through the type name.
		/// </summary>
		private Resources()
		{
		}
	}
}
