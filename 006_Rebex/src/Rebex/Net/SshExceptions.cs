/*
 * Message texts shared as constants, used for example as SshException messages when a control is
 * already connected.
 */
namespace Rebex.Net
{
	internal class SshExceptions
	{
		public const string PrivateKeyOrPasswordMustBeSpecified = "Either private key or password must be specified.";
		public const string NotConnectedToTheServer = "Not connected to the server.";
		public const string NotAuthenticatedToTheServer = "Not authenticated to the server.";
		public const string AlreadyConnectingToTheServer = "Already connecting to the server.";
		public const string AlreadyConnectedToTheServer = "Already connected to the server.";
		public const string AlreadyAuthenticatedToTheServer = "Already authenticated to the server.";
		public const string GssApiMissingTargetHostName = "Target host name needs to be specified for GSSAPI authentication.";
		public const string SshDisposedWhileOperationInProgress = "Ssh object was disposed while an operation was in progress.";

		/// <summary>
		/// The private constructor keeps this class from being instantiated, so it serves only to
		/// hold these constants.
		/// </summary>
		private SshExceptions()
		{
		}
	}
}
