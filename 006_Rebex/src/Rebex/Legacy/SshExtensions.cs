/*
 * Extension methods that give an Ssh object the Begin/End asynchronous pattern for connecting,
 * disconnecting, logging in and starting commands, shells and virtual terminals. Each method
 * passes its arguments unchanged to the matching internal method on the instance and returns that
 * method's result, so none of them holds state or checks input. A caller starts an operation with
 * a Begin method, which takes a completion callback and a user state object and returns an
 * IAsyncResult. The caller then passes that result to the End method of the same operation to
 * finish it and, for commands, shells and terminals, to get the created object.
 */
using System;
using System.ComponentModel;
using Rebex.Net;
using Rebex.TerminalEmulation;

namespace Rebex.Legacy
{
    /// <summary>
    /// Provides additional methods for existing <see cref="Ssh"/> object to simplify programming.
    /// </summary>
    public static class SshExtensions
    {
        #region BEGIN/END EXTENSIONS

        /// <summary>
        /// Starts connecting to serverName on serverPort without explicit SSH parameters; finish it
        /// with EndConnect.
        /// </summary>
        public static IAsyncResult BeginConnect(this Ssh instance, string serverName, int serverPort, AsyncCallback callback, object state)
        {
            return instance.BeginConnectInternal(serverName, serverPort, callback, state);
        }

        /// <summary>
        /// These attributes hide the SshParameters overload from IntelliSense and property
        /// browsers, but code can still call it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public static IAsyncResult BeginConnect(this Ssh instance, string serverName, int serverPort, SshParameters parameters, AsyncCallback callback, object state)
        {
            return instance.BeginConnectInternal(serverName, serverPort, parameters, callback, state);
        }

        /// <summary>
        /// Completes a connect started by either BeginConnect overload.
        /// </summary>
        public static void EndConnect(this Ssh instance, IAsyncResult asyncResult)
        {
            instance.EndConnectInternal(asyncResult);
        }

        public static IAsyncResult BeginDisconnect(this Ssh instance, AsyncCallback callback, object state)
        {
            return instance.BeginDisconnectInternal(callback, state);
        }

        public static void EndDisconnect(this Ssh instance, IAsyncResult asyncResult)
        {
            instance.EndDisconnectInternal(asyncResult);
        }

        /// <summary>
        /// The four BeginLogin overloads share EndLogin and differ only in credentials: a password,
        /// a private key, both, or GSSAPI credentials.
        /// </summary>
        public static IAsyncResult BeginLogin(this Ssh instance, string userName, string password, AsyncCallback callback, object state)
        {
            return instance.BeginLoginInternal(userName, password, callback, state);
        }

        public static IAsyncResult BeginLogin(this Ssh instance, string userName, SshPrivateKey privateKey, AsyncCallback callback, object state)
        {
            return instance.BeginLoginInternal(userName, privateKey, callback, state);
        }

        public static IAsyncResult BeginLogin(this Ssh instance, string userName, string password, SshPrivateKey privateKey, AsyncCallback callback, object state)
        {
            return instance.BeginLoginInternal(userName, password, privateKey, callback, state);
        }

        public static IAsyncResult BeginLogin(this Ssh instance, SshGssApiCredentials credentials, AsyncCallback callback, object state)
        {
            return instance.BeginLoginInternal(credentials, callback, state);
        }

        public static void EndLogin(this Ssh instance, IAsyncResult asyncResult)
        {
            instance.EndLoginInternal(asyncResult);
        }

        public static IAsyncResult BeginStartCommand(this Ssh instance, string command, AsyncCallback callback, object state)
        {
            return instance.BeginStartCommandInternal(command, callback, state);
        }

        /// <summary>
        /// Returns the Shell for the command started by BeginStartCommand.
        /// </summary>
        public static Shell EndStartCommand(this Ssh instance, IAsyncResult asyncResult)
        {
            return instance.EndStartCommandInternal(asyncResult);
        }

        public static IAsyncResult BeginStartShell(this Ssh instance, ShellMode mode, AsyncCallback callback, object state)
        {
            return instance.BeginStartShellInternal(mode, callback, state);
        }

        public static Shell EndStartShell(this Ssh instance, IAsyncResult asyncResult)
        {
            return instance.EndStartShellInternal(asyncResult);
        }

        /// <summary>
        /// The columns and rows values are passed through together with the terminal options.
        /// </summary>
        public static IAsyncResult BeginStartVirtualTerminal(this Ssh instance, TerminalOptions options, int columns, int rows, AsyncCallback callback, object state)
        {
            return instance.BeginStartVirtualTerminalInternal(options, columns, rows, callback, state);
        }

        public static VirtualTerminal EndStartVirtualTerminal(this Ssh instance, IAsyncResult asyncResult)
        {
            return instance.EndStartVirtualTerminalInternal(asyncResult);
        }

        #endregion
    }
}
