using System;

namespace Rebex.Net
{
    /// <summary>
    /// Represents the state of an SSH connection.
    /// </summary>
    [Serializable]
    public class SshConnectionState
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SshConnectionState"/> class.
        /// </summary>
        internal SshConnectionState(bool connected, int errorCode)
        {
            this._connected = connected;
            this._errorCode = errorCode;
        }

        /// <summary>
        /// One shared instance stands for every successful connection, with error code 0.
        /// </summary>
        internal static readonly SshConnectionState ConnectedState = new SshConnectionState(true, 0);

        /// <summary>
        /// Gets a value indicating whether the connection is established.
        /// </summary>
        public bool Connected => _connected;

        /// <summary>
        /// Gets the native error code.
        /// </summary>
        public int NativeErrorCode => _errorCode;

        /// <summary>
        /// Both fields are readonly, so no instance can change after construction. That is why
        /// ConnectedState can be shared.
        /// </summary>
        private readonly bool _connected;
        private readonly int _errorCode;

    }
}
