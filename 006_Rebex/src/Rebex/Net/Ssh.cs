namespace Rebex.Net
{
	using System;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Threading;
	using System.Threading.Tasks;
	using System.ComponentModel;

	using Rebex.Threading;
	using Rebex.TerminalEmulation;

	/// <summary>
	/// Represents an SSH session.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The <b>Ssh</b> class represents functionality for SSH protocol client communication.
	/// The <b>Ssh</b> class provides a secured communication channel for an 
	/// application to connect, authenticate and execute commands or create a shell
	/// or virtual terminal session.
	/// </para>
	/// <para>
	/// <b>Authentication</b><br/>
	/// Authentication is either password-based, using
	/// <see cref="Rebex.Net.Ssh.Login(string,string)">Login(string userName, string password)</see>
	/// or using a key pair,
	/// <see cref="Rebex.Net.Ssh.Login(string,SshPrivateKey)">Login(string userName, SshPrivateKey privateKey)</see>.
	/// Note that the SSH server may be configured to allow only one of these authentication methods.
	/// </para>
	/// <para>
	/// Gssapi/Kerberos authentication may be used with method
	/// <see cref="Rebex.Net.Ssh.Login(SshGssApiCredentials)">Login(SshGssApiCredentials credentials)</see>.
	/// </para>
	/// <para><b>Execute a remote program</b><br/>
	/// The <see cref="StartCommand"/> method obtains a shell object which encapsulates executing a given command and
	/// receiving its output.
	/// </para>
	/// <para>
	/// <b>Start an interactive shell</b><br/>
	/// The <see cref="StartShell">StartShell</see>
	/// method starts an interactive shell as specified by the remote configuration.
	/// </para>
	/// <para>
	/// <b>RunCommand method</b><br/>
	/// Application can also use a simpler method <see cref="RunCommand">RunCommand</see>. The method sends the
	/// given command to execute on the server, waits for its output and returns it as a string.
	/// </para>
	/// <para>
	/// <b>Closing the connection</b><br/>
	/// When you are finished with the session, call the <see cref="Dispose()"/>
	/// method to release all the resources allocated by the <see cref="Rebex.Net.Ssh"/> object.
	/// </para>
	/// <para>
	/// When you are finished sending messages to and receiving messages from the remote host,
	/// call the <see cref="Disconnect"/> method to shut down the connection. <see cref="Ssh"/>
	/// will still be usable for making a new connection.
	/// </para>
	/// </remarks>
	public class Ssh : NetworkSession, IDisposable, IShellChannelFactory
	{
		/// <summary>
		/// Default SSH port number.
		/// </summary>
		public const int DefaultPort = 22;

		internal const string TypeName = "Ssh";

		///<exclude/>
		public event SshMessageEventHandler BannerReceived;


		private System.Text.Encoding m_encoding = EncodingTools.Default;

        private int m_timeout = 60000;
        private SshSettings m_settings;
        private ISocketFactory m_socketFactory;

        private bool m_disposed;
        private bool m_connecting;
        private object m_stateLock = new object();
        private SshSession m_session;
        private bool m_sessionMine;
        private bool m_authenticated;

		/// <summary>
		/// Creates a new instance of the <see cref="Ssh"/> class.
		/// </summary>
		public Ssh()
		{
			AssemblyInfo2.Initialize();
			this.m_settings = new SshSettings();
			CleanupSession();
		}

        ///<exclude/>
        public event SshFingerprintEventHandler FingerprintCheck;

        ///<exclude/>
        public event SshAuthenticationRequestEventHandler AuthenticationRequest;


        enum _AsyncInvocationKey
        {
            Connect			= 0,
            Disconnect		= 1,
            Login			= 2,		// password/publickey authentication
            LoginGssApi		= 3,		// gssapi/kerberos
            StartCommand	= 4,
            StartShell      = 5,
            StartVirtualTerminal = 6,
        }

        private void DispatchAsync<A>(ArgumentAction<A> handler, A args, InvocationState asyncState)
        {
            if (asyncState == null || asyncState.SynchronizationContext == null || this.m_settings.RaiseEventsFromCurrentThread)
            {
                handler(args);
            }
            else
            {
                asyncState.SynchronizationContext.Post(handler, args);
            }
        }

        private void Dispatch<A>(ArgumentAction<A> handler, A args, InvocationState asyncState)
        {
            if (asyncState == null || asyncState.SynchronizationContext == null || this.m_settings.RaiseEventsFromCurrentThread)
            {
                handler(args);
            }
            else
            {
                asyncState.SynchronizationContext.Send(handler, args);
            }
        }

        private bool FingerprintEventHandled
        {
            get
            {
                return !(this.FingerprintCheck == null);
            }
        }

        ///<exclude/>
        private void RaiseBannerReceived(SshMessageEventArgs e)
        {
            var handler = this.BannerReceived; if (handler != null)
                handler(this, e);
        }

        ///<exclude/>
        private void RaiseFingerprintCheck(SshFingerprintEventArgs e)
        {
            var hnd = this.FingerprintCheck; if (hnd != null)
                hnd(this, e);
            else
                e.Accept = true;
        }

        ///<exclude/>
        private void RaiseAuthenticationRequest(SshAuthenticationRequestEventArgs e)
        {
            var hnd = this.AuthenticationRequest; if (hnd != null)
                hnd(this, e);
        }


        internal void LogEvent(LogLevel level, string component, string message, byte[] buffer, int offset, int count)
        {
            // quick check
            if (this.LogWriter == null || level < this.LogWriter.Level)
                return;

            this.LogWriter.Write(level, this.GetType(), this.InstanceId, component, message, buffer, offset, count);
        }

        internal void LogEvent(LogLevel level, string component, string format, params object[] args)
        {
            // quick check
            if (this.LogWriter == null || level < this.LogWriter.Level)
                return;

            string message = (args == null || args.Length == 0) ? format : String.Format(format, args);
            this.LogWriter.Write(level, this.GetType(), this.InstanceId, component, message);
        }

        private void CheckConnected()
        {
            if (m_disposed) throw new ObjectDisposedException(TypeName);
            if (m_session == null) throw new InvalidOperationException("Not connected to the server.");
        }

        private void CheckAuthenticated()
        {
            CheckConnected();
            if (!m_authenticated) throw new InvalidOperationException("Not authenticated to the server.");
        }


        /// <summary>
		/// Determines whether this session was disposed.
		/// </summary>
		public bool IsDisposed
		{
			get { return m_disposed; }
		}


        /// <summary>
        /// Gets a value indicating whether the session is connected to the remote computer.
        /// </summary>
        public override bool IsConnected
        {
            get { return (m_session != null); }
        }

        /// <summary>
        /// Gets a value indicating whether the session is authenticated to the remote computer.
        /// </summary>
        public override bool IsAuthenticated
        {
            get { return m_authenticated; }
        }

		/// <summary>
		/// Ends the session.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}


		/// <summary>
		/// Ends the session.
		/// </summary>
		/// <param name="disposing">Indicates whether <b>Dispose</b> was called or whether destructor was invoked.</param>
		protected virtual void Dispose(bool disposing)
		{
			m_disposed = true;
			if (disposing)
			{
				if (m_sessionMine)
				{
					var ssh = this.m_session;
					if (ssh != null)
						ssh.Dispose();
				}
			}
			CleanupSession();
		}


		private void DisconnectSession(bool sendDisconnect)
		{
			if (m_sessionMine)
			{
				try
				{
					var ssh = this.m_session;
					if (ssh != null)
					{
						if (sendDisconnect)
							ssh.Disconnect();
						ssh.Dispose();
					}
				}
				catch (Exception ex)
				{
					this.LogEvent(LogLevel.Error, "Info", "Error while shutting down the SSH session: {0}", ex);
				}
			}
			CleanupSession();
		}

		private Exception ConvertException(ProxySocketException ex)
		{
			Report(ex);

			var status = ex.Status;
			var sshStatus = (status == ProxySocketExceptionStatus.ConnectFailure) ? SshExceptionStatus.ConnectFailure :
			(status == ProxySocketExceptionStatus.ConnectionClosed) ? SshExceptionStatus.ConnectionClosed :
			SshExceptionStatus.SocketError;

			return new SshException(ex.Message, ex, sshStatus);
		}

		private Exception ConvertException(System.Net.Sockets.SocketException ex)
		{
			Report(ex);
			DisconnectSession(false);

			return new SshException(UserExceptionInfo.GetText(ex), ex);
		}

		private void Report(Exception ex)
		{
			if (this.LogWriter != null)
				LogEvent(LogLevel.Error, "Info", ex.ToString());

			// rethrow the exception if disposed
			if (m_disposed && (!(ex is ObjectDisposedException)))
				throw new SshException("Ssh object was disposed while an operation was in progress.", ex);
		}

		private void CleanupSession()
		{
			lock (m_stateLock)
			{
				this.m_session = null;
				this.m_sessionMine = false;
				this.m_connecting = false;
				this.m_authenticated = false;
				
				this.ServerName = null;
				this.ServerPort = 0;
				this.UserName = null;
			}
		}

		~Ssh()
		{
			Dispose(false);
		}

		private static IAsyncResult BeginInvoke(bool associateLogEvents, Ssh invocationTarget,
			_AsyncInvocationKey invocationCode, AsyncCallback callback, object state, params object[] args)
		{
			if (args == null)
				args = new object[1];

			// obtain InvocationState, if passed as argument
			InvocationState asyncState = null;
			if (invocationTarget != null)
			{
				foreach (var arg in args)
				{
					asyncState = arg as InvocationState;
					if (asyncState != null)
						break;
				}
			}

			// InvocationState supplied with the arguments gets a dispatch context
			if (asyncState != null)
				asyncState.SynchronizationContext = new DispatchContext();

			try
			{
				var ai = new AsyncInvoke(associateLogEvents, AsyncInvokeCallback, invocationTarget, invocationCode, asyncState, callback, state, args);
				ai.Invoke();
				return ai;
			}
			catch
			{
				if (asyncState != null)
					asyncState.SynchronizationContext = null;
				throw;
			}
		}

		private static object EndInvoke(IAsyncResult asyncResult, Ssh invocationTarget,
			string methodName, out Exception methodException, params Enum[] invocationCodes)
		{
			AsyncInvoke result = AsyncInvoke.CheckEndInvokeParameters(asyncResult, invocationTarget, methodName, invocationCodes);

			if (invocationTarget != null)
			{
				var asyncState = result.AsyncState as InvocationState;
				if (asyncState != null)
				{
					asyncState.SynchronizationContext.Dispose();
					asyncState.SynchronizationContext = null;
				}
			}

			methodException = result.AsyncException;
			return result.AsyncResult;
		}

		private static object EndInvoke(IAsyncResult asyncResult, Ssh invocationTarget, string methodName, params Enum[] invocationCodes)
		{
			Exception methodException;
			var methodResult = EndInvoke(asyncResult, invocationTarget, methodName, out methodException, invocationCodes);

			if (methodException != null)
				throw new SshException(methodException.Message, methodException);

			return methodResult;
		}

		private static bool ShouldAssociateLogEvents(object invocationTarget, _AsyncInvocationKey invocationCode)
		{
			return false;
		}

		private static object AsyncInvokeCallback(object invocationTarget, Enum invocationCode, object[] args)
		{
			var ssh = (Ssh)invocationTarget;
			var code = (_AsyncInvocationKey)invocationCode;

			switch (code)
			{
				case _AsyncInvocationKey.Connect: ssh.ConnectInternal(
					(string)args[0],
					(int)args[1],
					(SshParameters)args[2],
					(InvocationState)args[3]);
					return null;

				case _AsyncInvocationKey.Disconnect: ssh.DisconnectInternal();
					return null;

				case _AsyncInvocationKey.Login: ssh.LoginInternal(
					(string)args[0],
					(string)args[1],
					(SshPrivateKey)args[2],
					(InvocationState)args[3]);
					return null;

				case _AsyncInvocationKey.LoginGssApi: ssh.LoginInternal(
					(SshGssApiCredentials)args[0],
					(InvocationState)args[1]);
					return null;

				case _AsyncInvocationKey.StartCommand:
					return ssh.StartCommandInternal(
						(string)args[0]);
				case _AsyncInvocationKey.StartShell:
					return ssh.StartShellInternal(
						(ShellMode)args[0]);
				case _AsyncInvocationKey.StartVirtualTerminal:
					return ssh.StartVirtualTerminalInternal(
						(TerminalOptions)args[0],
						(int)args[1],
						(int)args[2]);
				default:
					// should never happen
					throw new InvalidOperationException("Invalid asynchronous method.");
			}
		}

		private delegate TD ConvertMethod<out TD, TS>(TS source);

		private static Task<TD> CreateTask<TD, TS>(Ssh ssh, _AsyncInvocationKey key, ConvertMethod<TD, TS> converter, object asyncState, params object[] args)
		{
			Tasks<TD, TS> tasks = new Tasks<TD, TS>();

			tasks.Ssh = ssh;
			tasks.Key = key;
			tasks.Converter = converter;
			tasks.TaskSource = new TaskCompletionSource<TD>(asyncState);
			tasks.AssociateLogEvents = ShouldAssociateLogEvents(tasks.Ssh, tasks.Key);

			AsyncCallback cb = tasks.Complete;
			IAsyncResult ar = BeginInvoke(true, tasks.Ssh, tasks.Key, cb, asyncState, args);

			return tasks.TaskSource.Task;
		}

		private static Task<TD> CreateTask<TD>(Ssh ssh, _AsyncInvocationKey key, object asyncState, params object[] args)
		{
			return CreateTask<TD, TD>(ssh, key, null, asyncState, args);
		}

		private sealed class Tasks<T0, T1>
		{
			public TaskCompletionSource<T0> TaskSource;
			public bool AssociateLogEvents;

			public Ssh Ssh;
			public _AsyncInvocationKey Key;
			public ConvertMethod<T0, T1> Converter;

			public void Complete(IAsyncResult asyncResult)
			{
				try
				{
					Exception exc;
					var result = EndInvoke(asyncResult, Ssh, null, out exc, Key);

					if (exc == null)
					{
						T0 output;
						if (Converter != null)
							output = Converter((T1)result);
						else
							output = (T0)result;
						TaskSource.TrySetResult(output);
					}
					else if (exc is OperationCanceledException)
						TaskSource.TrySetCanceled();
					else
						TaskSource.TrySetException(exc);
				}
				catch (OperationCanceledException)
				{
					TaskSource.TrySetCanceled();
				}
				catch (Exception x)
				{
					TaskSource.TrySetException(x);
				}

				// observes completion exceptions
				if (AssociateLogEvents)
					if (TaskSource.Task.Exception != null) { }
			}
		}

		internal IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state)
		{
			return BeginConnectInternal(serverName, serverPort, null, callback, state);
		}
		
		/// <summary>
		/// Begins an asynchronous connect to the server.
		/// </summary>
		/// <param name="serverName">A host name or IP address of the remote host.</param>
		/// <param name="serverPort">Port number to connect to.</param>
		/// <param name="state">User-defined state object.</param>
		/// <returns>A task representing the connect operation.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="serverName"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException"><paramref name="serverName"/> is an empty string or not a valid host name.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="serverPort"/> is out of range of valid port values.</exception>
		/// <remarks>
		/// <para>
		/// The method will connect to the host with timeout specified by
		/// <see cref="Ssh.Timeout"/> property.
		/// </para>
		/// </remarks>
		public System.Threading.Tasks.Task ConnectAsync(string serverName, int serverPort, object state = null)
		{
			return ConnectAsyncInternal(serverName, serverPort, null, state);
		}


		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		internal IAsyncResult BeginConnect(string serverName, int serverPort, SshParameters parameters, AsyncCallback callback, object state)
		{
			return BeginConnectInternal(serverName, serverPort, parameters, callback, state);
		}

		internal void EndConnect(IAsyncResult asyncResult)
		{
			EndConnectInternal(asyncResult, "Connect");
		}

		internal IAsyncResult BeginConnectInternal(string serverName, int serverPort, SshParameters parameters, AsyncCallback callback, object state)
		{
			if (serverName == null)
				throw new ArgumentNullException("serverName", "Hostname cannot be null.");

			serverName = serverName.Trim();
			if (serverName.Length == 0)
				throw new ArgumentException("Hostname cannot be empty.", "serverName");
			if (!ProxySocket.IsValidHost(serverName))
				throw new ArgumentException("Hostname is invalid.", "serverName");

			if (serverPort < 1 || serverPort > 65535)
				throw ExceptionTools.CreateArgumentOutOfRangeException("serverPort", serverPort, "Port is out of range of valid values.");

			return BeginInvoke(false, this, _AsyncInvocationKey.Connect, callback, state,
				new object[]
			{
				serverName,
				serverPort,
				parameters,
				new InvocationState(state)
			});
		}

		internal System.Threading.Tasks.Task ConnectAsyncInternal(string serverName, int serverPort, SshParameters parameters, object state = null)
		{
			if (serverName == null)
				throw new ArgumentNullException("serverName", "Hostname cannot be null.");

			serverName = serverName.Trim();
			if (serverName.Length == 0)
				throw new ArgumentException("Hostname cannot be empty.", "serverName");
			if (!ProxySocket.IsValidHost(serverName))
				throw new ArgumentException("Hostname is invalid.", "serverName");

			if (serverPort < 1 || serverPort > 65535)
				throw ExceptionTools.CreateArgumentOutOfRangeException("serverPort", serverPort, "Port is out of range of valid values.");

			return CreateTask<object>(this, _AsyncInvocationKey.Connect, state, serverName, serverPort, parameters, new InvocationState(state));
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		private void EndConnectInternal(IAsyncResult asyncResult, string methodName)
		{
			EndInvoke(asyncResult, this, methodName, _AsyncInvocationKey.Connect);
		}

		// Disconnect

		internal IAsyncResult BeginDisconnect(AsyncCallback callback, object state)
		{
			return BeginInvoke(false, this, _AsyncInvocationKey.Disconnect, callback, state);
		}

		/// <summary>Begins an asynchronous disconnect from the server.</summary>
		public System.Threading.Tasks.Task DisconnectAsync(object state = null)
		{
			return CreateTask<object>(this, _AsyncInvocationKey.Disconnect, state);
		}

		internal void EndDisconnect(IAsyncResult asyncResult)
		{
			EndInvoke(asyncResult, this, "Disconnect", _AsyncInvocationKey.Disconnect);
		}

		// Login
		internal IAsyncResult BeginLogin(string userName, string password, AsyncCallback callback, object state)
		{
			if (password == null)
				throw new ArgumentNullException("password");
			return BeginLogin(userName, password, null, callback, state);
		}

		/// <summary>
		/// Begins an asynchronous login to the server.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password.</param>
		/// <param name="state">User-defined state object.</param>
		/// <returns>A task representing the login operation.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="password"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		public System.Threading.Tasks.Task LoginAsync(string userName, string password, object state = null)
		{
			if (password == null)
				throw new ArgumentNullException("password");
			return LoginAsync(userName, password, null, state);
		}

		internal IAsyncResult BeginLogin(string userName, SshPrivateKey privateKey, AsyncCallback callback, object state)
		{
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");
			return BeginLogin(userName, null, privateKey, callback, state);
		}

		/// <summary>
		/// Begins an asynchronous login to the server.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="privateKey">The private key.</param>
		/// <param name="state">User-defined state object.</param>
		/// <returns>A task representing the login operation.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="privateKey"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		public System.Threading.Tasks.Task LoginAsync(string userName, SshPrivateKey privateKey, object state = null)
		{
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");
			return LoginAsync(userName, null, privateKey, state);
		}

		internal IAsyncResult BeginLogin(string userName, string password, SshPrivateKey privateKey, AsyncCallback callback, object state)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (password == null && privateKey == null)
				throw new ArgumentException("Either private key or password must be specified.");

			return BeginInvoke(false, this, _AsyncInvocationKey.Login, callback, state,
				new object[]
			{
				userName,
				password,
				privateKey,
				new InvocationState(state)
			});
		}

		/// <summary>
		/// Begins an asynchronous login to the server.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password.</param>
		/// <param name="privateKey">The private key.</param>
		/// <param name="state">User-defined state object.</param>
		/// <returns>A task representing the login operation.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="userName"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException">Both <paramref name="password"/> and <paramref name="privateKey"/> are null (<b>Nothing</b> in Visual Basic).</exception>
		public System.Threading.Tasks.Task LoginAsync(string userName, string password, SshPrivateKey privateKey, object state = null)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (password == null && privateKey == null)
				throw new ArgumentException("Either private key or password must be specified.");

			return CreateTask<object>(this, _AsyncInvocationKey.Login, state, userName, password, privateKey, new InvocationState(state));
		}

		// LoginGssApi
		internal IAsyncResult BeginLogin(SshGssApiCredentials credentials, AsyncCallback callback, object state)
		{
			if (credentials == null)
				throw new ArgumentNullException("credentials");

			return BeginInvoke(false, this, _AsyncInvocationKey.LoginGssApi, callback, state,
				new object[]
			{
				credentials,
				new InvocationState(state)
			});
		}

		/// <summary>
		/// Begins an asynchronous login to the server.
		/// </summary>
		/// <param name="credentials">The user authentication method.</param>
		/// <param name="state">User-defined state object.</param>
		/// <returns>A task representing the login operation.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="credentials"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		public System.Threading.Tasks.Task LoginAsync(SshGssApiCredentials credentials, object state = null)
		{
			if (credentials == null)
				throw new ArgumentNullException("credentials");

			return CreateTask<object>(this, _AsyncInvocationKey.LoginGssApi, state, credentials, new InvocationState(state));
		}

		internal void EndLogin(IAsyncResult asyncResult)
		{
			EndInvoke(asyncResult, this, "Login", _AsyncInvocationKey.Login, _AsyncInvocationKey.LoginGssApi);
		}

		internal IAsyncResult BeginStartCommand(string command, AsyncCallback callback, object state)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "command");

			return BeginInvoke(false, this, _AsyncInvocationKey.StartCommand, callback, state, command);
		}

		/// <summary>
		/// Begins an asynchronous start of the command shell for execution of a command.
		/// </summary>
		/// <param name="command">Command to execute.</param>
		/// <param name="state">User-defined state object.</param>
		/// <returns>A task returning the started shell.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="command"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException"><paramref name="command"/> is an empty string.</exception>
		public System.Threading.Tasks.Task<Shell> StartCommandAsync(string command, object state = null)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "command");

			return CreateTask<Shell>(this, _AsyncInvocationKey.StartCommand, state, command);
		}

		internal Shell EndStartCommand(IAsyncResult asyncResult)
		{
			Object result = EndInvoke(asyncResult, this, "StartCommand", _AsyncInvocationKey.StartCommand);
			return (Shell)result;
		}

		// start shell
		internal IAsyncResult BeginStartShell(ShellMode mode, AsyncCallback callback, object state)
		{
			switch (mode)
			{
				case ShellMode.Prompt:
				case ShellMode.WellKnownShell:
					break;
				default:
					throw ExceptionTools.CreateArgumentOutOfRangeException("mode", mode, "Argument is out of range of valid values.");
			}
            return BeginInvoke(false, this, _AsyncInvocationKey.StartShell, callback, state, mode);

		}

		/// <summary>
		/// Begins an asynchronous start of the Shell.
		/// </summary>
		/// <param name="mode">Shell mode.</param>
		/// <param name="state">User-defined state object.</param>
		/// <returns>A task returning the started shell.</returns>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="mode"/> is out of bounds of valid values.</exception>
		public System.Threading.Tasks.Task<Shell> StartShellAsync(ShellMode mode, object state = null)
		{
			switch (mode)
			{
				case ShellMode.Prompt:
				case ShellMode.WellKnownShell:
					break;
				default:
					throw ExceptionTools.CreateArgumentOutOfRangeException("mode", mode, "Argument is out of range of valid values.");
			}
			return CreateTask<Shell>(this, _AsyncInvocationKey.StartShell, state, mode);
		}

		internal Shell EndStartShell(IAsyncResult asyncResult)
		{
			object result = EndInvoke(asyncResult, this, "StartShell", _AsyncInvocationKey.StartShell);
			return (Shell)result;
		}

		internal IAsyncResult BeginStartVirtualTerminal(TerminalOptions options, int columns, int rows, AsyncCallback callback, object state)
		{
			return BeginInvoke(false, this, _AsyncInvocationKey.StartVirtualTerminal, callback, state, options, columns, rows);
		}


		/// <summary>
		/// Begins an asynchronous start of the virtual terminal/pseudoterminal.
		/// </summary>
		/// <param name="options">Virtual terminal behavior options.</param>
		/// <param name="columns">A width for the newly allocated pseudoterminal.</param>
		/// <param name="rows">A height for the newly allocated pseudoterminal.</param>
		/// <param name="state">User-defined state object.</param>
		/// <returns>A task returning the started virtual terminal.</returns>
		public System.Threading.Tasks.Task<VirtualTerminal> StartVirtualTerminalAsync(TerminalOptions options, int columns, int rows, object state = null)
		{
			return CreateTask<VirtualTerminal>(this, _AsyncInvocationKey.StartVirtualTerminal, state, options, columns, rows);
		}

		internal VirtualTerminal EndStartVirtualTerminal(IAsyncResult asyncResult)
		{
			var result = EndInvoke(asyncResult, this, "StartVirtualTerminal", _AsyncInvocationKey.StartVirtualTerminal);
			return (VirtualTerminal)result;
		}


		/// <summary>
		/// Establishes connection to the server.
		/// </summary>
		/// <param name="serverName">A host name or IP address of the remote host.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serverName"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException"><paramref name="serverName"/> is an empty string or not a valid host name.</exception>
		/// <remarks>
		/// The method will connect to the host with timeout specified by
		/// <see cref="Ssh.Timeout"/> property.
		/// </remarks>
		public void Connect(string serverName)
		{
			ValidateAndConnect(serverName, DefaultPort, null);
		}

		/// <summary>
		/// Establishes connection to the server.
		/// </summary>
		/// <param name="serverName">A host name or IP address of the remote host.</param>
		/// <param name="serverPort">Port number to connect to.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serverName"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException"><paramref name="serverName"/> is an empty string or not a valid host name.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="serverPort"/> is out of range of valid port values.</exception>
		/// <remarks>
		/// The method will connect to the host with timeout specified by
		/// <see cref="Ssh.Timeout"/> property.
		/// </remarks>
		[GUri]
		public void Connect(string serverName, int serverPort)
		{
			ValidateAndConnect(serverName, serverPort, null);
		}

		/// <summary>
		/// Establishes connection to the server.
		/// </summary>
		/// <param name="serverName">A host name or IP address of the remote host.</param>
		/// <param name="serverPort">Port number to connect to.</param>
		/// <param name="parameters">SSH parameters to use, or null to use the parameters from <see cref="Settings"/>.</param>
		/// <exception cref="ArgumentNullException"><paramref name="serverName"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException"><paramref name="serverName"/> is an empty string or not a valid host name.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="serverPort"/> is out of range of valid port values.</exception>
		[GUri(OldStyleOnly = true)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public void Connect(string serverName, int serverPort, SshParameters parameters)
		{
			ValidateAndConnect(serverName, serverPort, parameters);
		}


		[GUri]
		internal void ValidateAndConnect(string serverName, int serverPort, SshParameters parameters)
		{
			if (serverName == null)
				throw new ArgumentNullException("serverName", "Hostname cannot be null.");

			serverName = serverName.Trim();
			if (serverName.Length == 0)
				throw new ArgumentException("Hostname cannot be empty.", "serverName");
			if (!ProxySocket.IsValidHost(serverName))
				throw new ArgumentException("Hostname is invalid.", "serverName");

			if (serverPort < 1 || serverPort > 65535)
				throw ExceptionTools.CreateArgumentOutOfRangeException("serverPort", serverPort, "Port is out of range of valid values.");

			ConnectInternal(serverName, serverPort, parameters, null);
		}

		private void ConnectInternal(string serverName, int serverPort, SshParameters parameters, InvocationState asyncState)
		{
			ISocket socket = null;
			SshImpl session = null;
			try
			{
				// check if we are connected and mark state to be connecting
				lock (m_stateLock)
				{
					if (m_connecting)
						throw new InvalidOperationException("Already connecting to the server.");
					m_connecting = true;
				}

				if (m_session != null)
					throw new InvalidOperationException("Already connected to the server.");

				// initialize factories
				var factory = this.m_socketFactory;
				if (factory == null)
					factory = new Proxy();

				// default parameters ?
				if (parameters == null)
					parameters = this.Settings.SshParameters;

				LogEvent(LogLevel.Info, "Info", "Connecting to {0}:{1} using {2} {3}.",
					serverName, serverPort, TypeName, AssemblyInfo2.GetVersionString(GetType()));
				if (this.m_socketFactory != null)
					LogEvent(LogLevel.Info, "Info", "Using proxy {0}.", this.m_socketFactory);

				// connect the socket
				socket = factory.CreateSocket();
				socket.Timeout = this.m_timeout;
				socket.Connect(serverName, serverPort);

				session = new SshImpl(this, socket);
				if (this.LogWriter != null)
					session.LogWriter = new _DelegatedLogWriter(this.LogWriter, GetType(), this.InstanceId, null);
				session.Timeout = this.m_timeout;
				session.Parameters = parameters;
				session.Encoding = this.m_encoding;

				// perform SSH negotiation
				session.Negotiate(asyncState);

				// initialization is ok, assign connected session
				m_session = session;
				m_sessionMine = true;

				ServerName = serverName;
				ServerPort = serverPort;

				LogEvent(LogLevel.Info, "Info", "Server: {0}", session.ServerIdentification);
				LogEvent(LogLevel.Info, "Info", "Fingerprint: {0}", session.Fingerprint);
				LogEvent(LogLevel.Info, "Info", "Cipher info: {0}", session.Cipher);
			}
			catch (ProxySocketException pse)
			{
				throw ConvertException(pse);
			}
			catch (System.Net.Sockets.SocketException se)
			{
				throw ConvertException(se);
			}
			catch (Exception ex)
			{
				DisconnectSession(false);
				Report(ex);
				throw;
			}
			finally
			{
				lock (m_stateLock)
				{
					m_connecting = false;
				}
				if (session != null && m_session != session)
					session.Dispose();
				else if (session == null && socket as IDisposable != null)
					((IDisposable)socket).Dispose();
			}
		}

		/// <summary>
		/// Terminates connection to a remote host.
		/// </summary>
		[GUri]
		public void Disconnect()
		{
			DisconnectInternal();
		}

		private void DisconnectInternal()
		{
			bool x = false;
			try
			{
				System.Threading.Monitor.Enter(this.m_stateLock, ref x);
				DisconnectSession(true);
			}
			finally
			{
				if (x)
				{
					System.Threading.Monitor.Exit(this.m_stateLock);
				}
			}
		}


		/// <summary>
		/// Authenticates the user to the remote host using a password.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password</param>
		/// <remarks>
		/// Authentication methods supported are "password" and "keyboard-interactive".
		/// </remarks>
		/// <exception cref="ArgumentNullException"><paramref name="userName"/> or <paramref name="password"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		[GUri]
		public void Login(string userName, string password)
		{
			if (password == null)
				throw new ArgumentNullException("password");

			Login(userName, password, null);
		}


		/// <summary>
		/// Authenticates the user to the remote host using a private key.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="privateKey">The private key.</param>
		/// <exception cref="ArgumentNullException"><paramref name="userName"/> or <paramref name="privateKey"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		[GUri]
		public void Login(string userName, SshPrivateKey privateKey)
		{
			if (privateKey == null)
				throw new ArgumentNullException("privateKey");

			Login(userName, null, privateKey);
		}

		/// <summary>
		/// Authenticates the user to the remote host using a password, a private key or both.
		/// </summary>
		/// <param name="userName">The user name.</param>
		/// <param name="password">The password.</param>
		/// <param name="privateKey">Private key used to authenticate to the host.</param>
		/// <remarks>
		/// Note that the server may be configured to allow only certain authentication methods.
		/// </remarks>
		/// <exception cref="ArgumentNullException"><paramref name="userName"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException">Both <paramref name="password"/> and <paramref name="privateKey"/> are null (<b>Nothing</b> in Visual Basic).</exception>
		[GUri]
		public void Login(string userName, string password, SshPrivateKey privateKey)
		{
			if (userName == null)
				throw new ArgumentNullException("userName");
			if (password == null && privateKey == null)
				throw new ArgumentException("Either private key or password must be specified.");

			LoginInternal(userName, password, privateKey, null);
		}

		private void LoginInternal(string userName, string password, SshPrivateKey privateKey, InvocationState asyncState)
		{
			bool x = false;
			try
			{
				System.Threading.Monitor.Enter(this.m_stateLock, ref x);

				CheckConnected();
				if (m_session == null) throw new InvalidOperationException("Not connected to the server.");
				if (m_authenticated) throw new InvalidOperationException("Already authenticated to the server.");

				var impl = m_session as SshImpl;
				if (impl == null)
				{
					m_session.Authenticate(userName, password, privateKey);
				}
				else
				{
					impl.DoLogin(userName, password, privateKey, asyncState);
				}

				UserName = m_session.UserName;

				m_authenticated = true;
			}

			catch (System.Net.Sockets.SocketException se)
			{
				throw ConvertException(se);
			}

			catch (Exception ex)
			{
				DisconnectSession(false);
				Report(ex);
				throw;
			}
			finally
			{
				if (x)
				{
					System.Threading.Monitor.Exit(this.m_stateLock);
				}
			}
		}


		/// <summary>
		/// Authenticates the user to the remote host using GSSAPI credentials.
		/// </summary>
		/// <param name="credentials">The user authentication method.</param>
		/// <exception cref="ArgumentNullException"><paramref name="credentials"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		[GUri]
		public void Login(SshGssApiCredentials credentials)
		{
			if (credentials == null)
				throw new ArgumentNullException("credentials");

			LoginInternal(credentials, null);
		}

		private void LoginInternal(SshGssApiCredentials credentials, InvocationState asyncState)
		{
			bool x = false;
			try
			{
				System.Threading.Monitor.Enter(this.m_stateLock, ref x);

				CheckConnected();
				if (m_session == null) throw new InvalidOperationException("Not connected to the server.");
				if (m_authenticated) throw new InvalidOperationException("Already authenticated to the server.");

				// clone credentials
				credentials = credentials.Clone();

				// set credentials target name to hostname
				if (credentials.TargetName == null)
				{
					if (this.ServerName == null)
						throw new InvalidOperationException("Target host name needs to be specified for GSSAPI authentication.");
					credentials.TargetName = this.ServerName;
				}

				var impl = m_session as SshImpl;
				if (impl == null)
				{
					m_session.Authenticate(credentials);
				}
				else
				{
					impl.DoLogin(credentials, asyncState);
				}

				UserName = m_session.UserName;

				m_authenticated = true;
			}
			catch (System.Net.Sockets.SocketException se)
			{
				throw ConvertException(se);
			}
			catch (Exception ex)
			{
				DisconnectSession(false);
				Report(ex);
				throw;
			}
			finally
			{
				if (x)
				{
					System.Threading.Monitor.Exit(this.m_stateLock);
				}
			}
		}


		/// <summary>
		/// Initializes this instance of ssh class to work with given established <see cref="SshSession"/>.
		/// </summary>
		/// <param name="session">The <see cref="SshSession"/> to be used by this instance of ssh class.</param>
		public void Bind(SshSession session)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			if (!session.IsAuthenticated)
				throw new InvalidOperationException("Not authenticated to the server.");

			bool x = false;
			try
			{
				System.Threading.Monitor.Enter(this.m_stateLock, ref x);

				if (m_disposed) throw new ObjectDisposedException(TypeName);
				if (this.m_connecting || this.m_session != null)
					throw new InvalidOperationException("Already connected to the server.");

				m_session = session;
				m_sessionMine = false;
				m_authenticated = true;

				this.ServerName = session.ServerName;
				this.ServerPort = session.ServerPort;
				this.UserName = session.UserName;
			}
			finally
			{
				if (x)
				{
					System.Threading.Monitor.Exit(this.m_stateLock);
				}
			}
		}


		/// <summary>
		/// Executes a program at the remote host.
		/// </summary>
		/// <param name="command">Command to execute.</param>
		/// <remarks>
		/// The <b>StartCommand</b> method starts a process at the remote host using a shell process 
		/// on the server, as specified in the remote configuration file (e.g. /etc/passwd).
		/// </remarks>
		/// <exception cref="ArgumentNullException"><paramref name="command"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException"><paramref name="command"/> is an empty string.</exception>
		[GUri]
		public Shell StartCommand(string command)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (command.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "command");

			return StartCommandInternal(command);
		}

		private Shell StartCommandInternal(string command)
		{
			try
			{
				// not connected or not authenticated
				CheckAuthenticated();

				var channel = this.m_session.OpenSession();

				// the command is not interactive, treat extended data as normal data
				channel.ExtendedDataMode = SshChannelExtendedDataMode.TreatAsNormalData;

				// exec a command and return shell
				channel.RequestExec(command);
				var shell = new _ShellChannel(
					this,
					channel,
					ShellChannelOptions.RemoteExecute
					)
				{
					Timeout = this.m_timeout,
					Encoding = this.m_encoding
				};

				return shell;
			}

			catch (System.Net.Sockets.SocketException se)
			{
				throw ConvertException(se);
			}
			catch (Exception ex)
			{
				Report(ex);
				throw;
			}
		}


		/// <summary>
		/// Opens a command shell.
		/// </summary>
		/// <param name="mode">Shell mode.</param>
		/// <remarks>
		/// <para>
		/// The <b>StartShell</b> method opens a command shell and returns a <see cref="Shell"/> object.
		/// By using the <see cref="Shell">Shell</see> object, applications can interact with the associated
		/// shell process.
		/// </para>
		/// <para>
		/// In other modes than <see cref="ShellMode.WellKnownShell"/>, a "vt100" pseudo-terminal of 80x25 is requested.
		/// In <see cref="ShellMode.WellKnownShell"/> mode, the output is read until the first prompt.
		/// </para>
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="mode"/> is out of bounds of valid values.</exception>
		[GUri]
		public Shell StartShell(ShellMode mode)
		{
			switch (mode)
			{
				case ShellMode.Prompt:
				case ShellMode.WellKnownShell:
					break;
				default:
					throw ExceptionTools.CreateArgumentOutOfRangeException("mode", mode, "Argument is out of range of valid values.");
			}

			return StartShellInternal(mode);
		}

		private Shell StartShellInternal(ShellMode mode)
		{
			try
			{
				// check preconditions
				CheckAuthenticated();

				var channel = this.m_session.OpenSession();

				ShellChannelOptions options;
				options = ShellChannelOptions.Shell | ShellChannelOptions.AwaitingPrompt;
				if (mode != ShellMode.WellKnownShell)
				{
					options |= ShellChannelOptions.Terminal;
					channel.RequestPseudoTerminal("vt100", 80, 25);
				}

				channel.RequestShell();

				var shell = new _ShellChannel(this, channel, options);
				shell.Timeout = this.m_timeout;

				if (mode == ShellMode.WellKnownShell)
					shell.ReadUntilPrompt();

				return shell;
			}

			catch (System.Net.Sockets.SocketException se)
			{
				throw ConvertException(se);
			}
			catch (Exception ex)
			{
				Report(ex);
				throw;
			}
		}


		/// <summary>
		/// Opens a virtual terminal with default options and terminal size.
		/// </summary>
		/// <returns>Virtual terminal. </returns>
		public VirtualTerminal StartVirtualTerminal()
		{
			return StartVirtualTerminal(null, 80, 25);
		}


		/// <summary>
		/// Opens a virtual terminal using given options and terminal size.
		/// </summary>
		/// <param name="options">Virtual terminal behavior options or null to use default options.</param>
		/// <param name="columns">A width for the newly allocated pseudoterminal.</param>
		/// <param name="rows">A height for the newly allocated pseudoterminal.</param>
		/// <returns>Virtual terminal. </returns>
		[GUri]
		public VirtualTerminal StartVirtualTerminal(TerminalOptions options, int columns, int rows)
		{
			return StartVirtualTerminalInternal(options, columns, rows);
		}

		private VirtualTerminal StartVirtualTerminalInternal(TerminalOptions options, int columns, int rows)
		{
			try
			{
				// check preconditions
				CheckAuthenticated();

				var vt = new VirtualTerminal(columns, rows);

				// set options
				if (options != null)
					vt.Options = options;

				// try to bind the virtual terminal
				bool success = false;
				try
				{
					vt.Bind(this);
					success = true;
					return vt;
				}

				finally
				{
					// clean-up 
					if (!success)
						vt.Dispose();
				}
			}

			catch (System.Net.Sockets.SocketException se)
			{
				throw ConvertException(se);
			}
			catch (Exception ex)
			{
				Report(ex);
				throw;
			}
		}

		/// <summary>
		/// Creates the <see cref="ShellChannel"/> for <see cref="VirtualTerminal"/>.
		/// </summary>
		/// <param name="options">Behavior options.</param>
		/// <param name="columns">Initial virtual terminal width.</param>
		/// <param name="rows">Initial virtual terminal height.</param>
		/// <returns>Newly created shell channel.</returns>
		ShellChannel IShellChannelFactory.CreateShellChannel(TerminalOptions options, int columns, int rows)
		{
			try
			{
				// check preconditions

				CheckAuthenticated();
				var channel = m_session.OpenSession();
				channel.RequestPseudoTerminal(options.TerminalName, columns, rows);
				channel.RequestShell();

				var shell = new _TerminalChannel(this,
					channel,
					ShellChannelOptions.Shell | ShellChannelOptions.Terminal | ShellChannelOptions.AwaitingPrompt,
					options);

				return shell;
			}

			catch (System.Net.Sockets.SocketException se)
			{
				throw ConvertException(se);
			}
			catch (Exception ex)
			{
				Report(ex);
				throw;
			}
		}


		private System.Net.Sockets.SocketException PeekConnection()
		{
			var session = this.m_session;
			CheckConnected();

			var socket = session.Socket;
			var proxy = socket as ProxySocket;
			if (proxy == null)
			{
				// no ProxySocket
				return (socket == null || socket.GetConnectionState() == SocketState.Connected) ?
					null : new SocketException((int)SocketError.ConnectionReset);
			}

			// is connected ?
			var tcp = proxy.Socket;
			if (tcp == null)
				return null;

			bool blocking = tcp.Blocking;
			try
			{
				// send 0 bytes in non-blocking mode - to determine if it is connected or not
				tcp.Blocking = false;
				tcp.Send(new byte[1], 0, SocketFlags.None);
			}
			catch (SocketException seInner)
			{
				int error = seInner.NativeErrorCode;
				// ignore WouldBlock
				if (error != (int)SocketError.WouldBlock)
				{
					DisconnectSession(false);
					return seInner;
				}
			}
			tcp.Blocking = blocking;
			return null;
		}


		/// <summary>
		/// Checks the state of the connection.
		/// </summary>
		/// <remarks>
		/// Throws an <see cref="SshException"/> when the connection to the server is broken.
		/// </remarks>
		public void CheckConnectionState()
		{
			// peek connection, receive error
			var se = PeekConnection();

			// no socket error
			if (se == null)
				return;

			// convert socket exception
			throw new SshException(UserExceptionInfo.GetText(se), se);
		}


		/// <summary>
		/// Gets current connection state.
		/// </summary>
		/// <returns><see cref="SshConnectionState"/> object.</returns>
		public SshConnectionState GetConnectionState()
		{
			if (m_disposed)
				throw new ObjectDisposedException(TypeName);

			if (m_session == null)
				return new SshConnectionState(false, 0);

			// peek connection
			var se = PeekConnection();
			if (se == null)
				return SshConnectionState.Connected;

			// closed
			return new SshConnectionState(false, se.NativeErrorCode);
		}


		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <b>Ssh</b>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="Ssh"/>.</returns>
		public override string ToString()
		{
			return String.Format("{0}({1})", TypeName, InstanceId);
		}

		/// <summary>
		/// Executes a program at the remote host.
		/// </summary>
		/// <param name="command">Command to execute.</param>
		/// <returns>Output of the executed program as a string.</returns>
		/// <remarks>
		/// The <b>RunCommand</b> method starts a process at the remote host using a shell process on the
		/// server, waits for it to execute and returns its output as a string.
		/// </remarks>
		/// <exception cref="ArgumentNullException"><paramref name="command"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		/// <exception cref="ArgumentException"><paramref name="command"/> is an empty string.</exception>
		public string RunCommand(string command)
		{
			Shell shell = StartCommand(command);
			return shell.ReadAll();
		}


#region Properties

		/// <summary>
		/// Gets or sets a proxy used to establish the connection with a server.
		/// </summary>
		/// <remarks>
		/// <para><b>Proxy</b> property is a shortcut property to internal <see cref="Rebex.Net.ISocketFactory"/> object.
		/// If no socket factory is set, a new <see cref="Rebex.Net.Proxy"/> object is created.
		/// If the socket factory is not a <see cref="Rebex.Net.Proxy"/>, <b>null</b> is returned.</para>
		/// </remarks>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is null (<b>Nothing</b> in Visual Basic).</exception>
		public Proxy Proxy
		{
			get
			{
				bool x = false;
				try
				{
					System.Threading.Monitor.Enter(this.m_stateLock, ref x);
					if (this.m_socketFactory == null)
						this.m_socketFactory = new Proxy();
					return this.m_socketFactory as Proxy;
				}
				finally
				{
					if (x)
					{
						System.Threading.Monitor.Exit(this.m_stateLock);
					}
				}
			}
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				bool x = false;
				try
				{
					System.Threading.Monitor.Enter(this.m_stateLock, ref x);
					this.m_socketFactory = value;
				}
				finally
				{
					if (x)
					{
						System.Threading.Monitor.Exit(this.m_stateLock);
					}
				}
			}
		}


		/// <summary>
		/// Sets the socket factory used to establish the connection with a server.
		/// </summary>
		/// <param name="factory">The socket factory, or null to use the default one.</param>
		public void SetSocketFactory(ISocketFactory factory)
		{
			bool x = false;
			try
			{
				System.Threading.Monitor.Enter(this.m_stateLock, ref x);
				this.m_socketFactory = factory;
			}
			finally
			{
				if (x)
				{
					System.Threading.Monitor.Exit(this.m_stateLock);
				}
			}
		}


		///<exclude />
		public override ILogWriter LogWriter
		{
			get { return base.LogWriter; }
			set 
			{
				base.LogWriter = value; 
				var session = m_session;
				if (session == null)
					return;
				if (value == null)
				{
					session.LogWriter = null;
					return;
				}
				session.LogWriter = new _DelegatedLogWriter(value, GetType(), this.InstanceId, null);
			}
		}

		/// <summary>
		/// Indicates the preferred encoding.
		/// </summary>
		public Encoding Encoding
		{
			get { return m_encoding; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");

				if (m_encoding == value)
					return;

				m_encoding = value;
				var session = m_session;
				if (session != null)
					session.Encoding = value;
			}
		}

		/// <summary>
		/// Gets or sets the amount of time before an connect or send/receive operation times out.
		/// </summary>
		/// <returns>The milliseconds.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Value is less than <b>-1</b>.</exception>
		/// <remarks>
		/// <para>This timeout specifies the maximum amount of time in milliseconds that the underlying
		/// socket waits for connect or send/receive operation to complete. Values less than 1 mean
		/// no timeout; positive values less than 1000 are raised to 1000.
		/// </para>
		/// </remarks>
		public int Timeout
		{
			get
			{
				if (this.m_timeout == int.MaxValue) return -1;
				return this.m_timeout;
			}
			set
			{
				if (value < -1)
					throw ExceptionTools.CreateArgumentOutOfRangeException("value", value, "Timeout is out of range of valid values.");
				if (value < 1)
				{
					this.m_timeout = -1;
					return;
				}
				if (value < 1000)
				{
					this.m_timeout = 1000;
					return;
				}
				this.m_timeout = value;
			}
		}

		/// <summary>
		/// Gets the fingerprint of the server host key.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Exception is thrown when the object is not connected to the server.
		/// </exception>
		public string Fingerprint
		{
			get
			{
				bool x = false;
				try
				{
					System.Threading.Monitor.Enter(this.m_stateLock, ref x);

					if (m_session == null) throw new InvalidOperationException("Not connected to the server.");

					return m_session.Fingerprint.ToString();
				}
				finally
				{
					if (x)
					{
						System.Threading.Monitor.Exit(this.m_stateLock);
					}
				}
			}
		}

		/// <summary>
		/// Gets the underlying local <see cref="SshSession"/> with the SSH server.
		/// </summary>
		public SshSession Session
		{
			get
			{
				bool x = false;
				try
				{
					System.Threading.Monitor.Enter(this.m_stateLock, ref x);

					if (m_session == null) throw new InvalidOperationException("Not connected to the server.");

					return m_session;
				}
				finally
				{
					if (x)
					{
						System.Threading.Monitor.Exit(this.m_stateLock);
					}
				}
			}
		}

		/// <summary>
		/// Address of the local endpoint connected to the SSH server.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Exception is thrown when the object is not connected to the server.
		/// </exception>
		public EndPoint LocalEndPoint
		{
			get
			{
				bool x = false;
				try
				{
					System.Threading.Monitor.Enter(this.m_stateLock, ref x);

					if (m_session == null) throw new InvalidOperationException("Not connected to the server.");

					return m_session.LocalEndPoint;
				}
				finally
				{
					if (x)
					{
						System.Threading.Monitor.Exit(this.m_stateLock);
					}
				}
			}
		}

		/// <summary>
		/// Address of the remote SSH server endpoint.
		/// </summary>
		/// <exception cref="InvalidOperationException">
		/// Exception is thrown when the object is not connected to the server.
		/// </exception>
		public EndPoint RemoteEndPoint
		{
			get
			{
				bool x = false;
				try
				{
					System.Threading.Monitor.Enter(this.m_stateLock, ref x);

					if (m_session == null) throw new InvalidOperationException("Not connected to the server.");

					return m_session.RemoteEndPoint;
				}
				finally
				{
					if (x)
					{
						System.Threading.Monitor.Exit(this.m_stateLock);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the SSH protocol session settings.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is <b>null</b>.</exception>
		public SshSettings Settings
		{
			get { return this.m_settings; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value", "Value cannot be null.");

				this.m_settings = value;
			}
		}

		/// <summary>
		/// Gets the library version.
		/// </summary>
		public static Version Version
		{
			get { return AssemblyInfo2.GetVersion(); }
		}


#endregion Properties


		private class SshImpl : SshSession
		{
			private Ssh m_parent;
			private InvocationState m_invocationState;
			private InvocationState m_exchangeState;

			public SshImpl(Ssh ssh, ISocket socket)
				: base(socket)
			{
				this.m_parent = ssh;
			}

			public void DoLogin(string userName, string password, SshPrivateKey privateKey, InvocationState asyncState)
			{
				this.m_invocationState = asyncState;
				try
				{
					Authenticate(userName, password, privateKey);
				}
				finally
				{
					this.m_invocationState = null;
				}
			}
			public void DoLogin(SshGssApiCredentials credentials, InvocationState asyncState)
			{
				this.m_invocationState = asyncState;
				try
				{
					Authenticate(credentials);
				}
				finally
				{
					this.m_invocationState = null;
				}
			}

			public void Negotiate(InvocationState asyncState)
			{
				this.m_exchangeState = asyncState;
				try
				{
					this.Negotiate();
				}
				finally
				{
					this.m_exchangeState = null;
				}
			}



			/// <summary>
			/// Fires on banner receival from server.
			/// </summary>
			protected override void OnBannerReceived(SshMessageEventArgs e)
			{
                var ssh = this.m_parent;
                if (ssh.BannerReceived != null)
					ssh.DispatchAsync<SshMessageEventArgs>(ssh.RaiseBannerReceived, e, this.m_invocationState);
				base.OnBannerReceived(e);
			}

			/// <summary>
			/// Fires when the server host key needs to be verified.
			/// </summary>
			protected override void OnFingerprintCheck(SshFingerprintEventArgs e)
			{
				bool handled = false;

				// handler on Ssh present, dispatching
				if (this.m_parent.FingerprintCheck != null)
				{
					this.m_parent.Dispatch<SshFingerprintEventArgs>(this.m_parent.RaiseFingerprintCheck, e, this.m_exchangeState);
					handled = true;
				}

				// base event
				if (this.HasFingerprintEventHandler)
				{
					base.OnFingerprintCheck(e);
					handled = true;
				}
				if (!handled)
					e.Accept = true;
			}

			/// <summary>
			/// Fires when authentication information is required.
			/// </summary>
			protected override void OnAuthenticationRequest(SshAuthenticationRequestEventArgs e)
			{
				bool handled = false;

				// handler on Ssh present, passing to Ssh
				if (this.m_parent.AuthenticationRequest != null)
				{
					this.m_parent.Dispatch<SshAuthenticationRequestEventArgs>(this.m_parent.RaiseAuthenticationRequest, e, this.m_invocationState);
					handled = true;
				}

				// base event
				if (this.HasAuthenticationRequestEventHandler)
				{
					base.OnAuthenticationRequest(e);
					handled = true;
				}
				if (!handled)
					e.Ignore();
			}
		}



    }
}
