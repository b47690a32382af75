using System;

namespace Rebex.Net
{
	/// <summary>
	/// Represents an optional SSH connection message. 
	/// Server may pass descriptive error message to the client before it closes 
	/// the unsuccessfull login attempt. The message may be logged or displayed
	/// to the user to assist him in resolving the problem.
	/// </summary>
	[Serializable]
	public class SshMessageEventArgs : EventArgs
	{
		readonly string _message;

		/// <summary>
		/// Initializes a new instance of the <see cref="SshMessageEventArgs"/> class.
		/// </summary>
		/// <param name="message">A message string.</param>
		public SshMessageEventArgs(string message)
		{
			// Stored as given; a null message is not rejected, and Message then returns null.
			_message = message;
		}

		/// <summary>
		/// Gets a message string. This is typically a short human-readable explanation
		/// of the SSH connection failure.
		/// </summary>
		/// <value>A message string.</value>
		public string Message
		{
			get { return _message; }
		}
	}
}
