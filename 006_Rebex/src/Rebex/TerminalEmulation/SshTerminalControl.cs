using System;
using System.ComponentModel;
using Rebex.Net;
using Rebex.TerminalEmulation;
using System.Threading.Tasks;

namespace Rebex.TerminalEmulation
{
    /// <summary>
    /// A control which allows an SSH2 protocol communication on a terminal.
    /// </summary>
    public class SshTerminalControl : TerminalControl
    {
        /// <summary>
        /// Defaults to an empty host, so Connect is refused until ServerName is set.
        /// </summary>
        private const string DefaultServerName = "";
        private const int DefaultServerPort = 22;
        private const string DefaultUserName = "";
        private const string DefaultUserPassword = "";
        /// <summary>
        /// Created once and reused by every connect and disconnect. It is disposed together with
        /// the control.
        /// </summary>
        private readonly Ssh session;
        private string serverName = DefaultServerName;
        private int serverPort = DefaultServerPort;
        private string userName = DefaultUserName;
        private string userPassword = DefaultUserPassword;
        private SshPrivateKey userPrivateKey;

        #region Constructors

        /// <summary>
        /// Creates a new instance of the <see cref="SshTerminalControl"/> class.
        /// </summary>
        public SshTerminalControl()
        {
            session = new Ssh();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets SSH proxy would be used to connect to the server.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Proxy Proxy
        {
            get { return session.Proxy; }
            set { session.Proxy = value; }
        }

        /// <summary>
        /// Gets or sets the server address - either a hostname or a dotted string IP address.
        /// </summary>
        [Description("Gets or sets the server address - either a hostname or a dotted string IP address.")]
        [DefaultValue(DefaultServerName)]
        public string ServerName
        {
            get { return serverName; }
            set
            {
                // Null is rejected here because every connect path calls Trim on this value.
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                serverName = value;
            }
        }

        /// <summary>
        /// Gets or sets the server port. Default value is <strong>22</strong>.
        /// </summary>
        [Description("Gets or sets the server port. Default value is 22.")]
        [DefaultValue(DefaultServerPort)]
        public int ServerPort
        {
            get { return serverPort; }
            // No range check here. The connect methods reject values outside 1–65535.
            set { serverPort = value; }
        }

        /// <summary>
        /// Gets or sets object for negotiating SSH2 protocol connections.
        /// </summary>
        [Browsable(false)]
        public SshParameters ServerParameters
        {
            get { return session.Settings.SshParameters; }
            set { session.Settings.SshParameters = value; }
        }

        /// <summary>
        /// Gets or sets the username to be used to authenticate to the server.
        /// </summary>
        [Description("Gets or sets the username to be used to authenticate to the server.")]
        [DefaultValue(DefaultUserName)]
        public string UserName
        {
            get { return userName; }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                userName = value;
            }
        }

        /// <summary>
        /// Gets or sets the password to be used to authenticate to the server.
        /// </summary>
        [Description(
            "Gets or sets the password to be used to authenticate to the server.")]
        [DefaultValue(DefaultUserPassword)]
        public string UserPassword
        {
            get { return userPassword; }
            // Null is allowed and passed as is to Login, alongside the private key.
            set { userPassword = value; }
        }

        /// <summary>
        /// Gets or sets the private key to be used to authenticate to the server.
        /// </summary>
        [Browsable(false)]
        public SshPrivateKey UserPrivateKey
        {
            get { return userPrivateKey; }
            set { userPrivateKey = value; }
        }

        /// <summary>
        /// Gets the fingerprint of the server.
        /// </summary>
        [Browsable(false)]
        public String Fingerprint => session.Fingerprint;

        /// <summary>
        /// Hidden from the editor and the designer. This control never reads Text itself.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public override string Text
        {
            get => base.Text;
            set => base.Text = value;
        }

        /// <summary>
        /// Gets or sets the object which will receive log messages.
        /// </summary>
        public ILogWriter LogWriter
        {
            get { return session.LogWriter; }
            set { session.LogWriter = value; }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Occurs after a connection is successfully established to the server.
        /// </summary>
        public event EventHandler Connected;

        /// <summary>
        /// Raises the Connected event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs"/> that contains event data.</param>
        protected virtual void OnConnected(EventArgs e)
        {
            Connected?.Invoke(this, e);
        }

        #endregion Events

        #region Methods (protected)

        /// <summary>
        /// Raises the Disconnected event
        /// and discards the current connection.
        /// </summary>
        /// <param name="e">Empty event args.</param>
        protected override void OnDisconnected(EventArgs e)
        {
            // The base Disconnected event is raised first, then the session is disconnected. When
            // called from Disconnect(), the session is already disconnected at this point.
            base.OnDisconnected(e);
            session.Disconnect();
        }

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing">
        /// <see langword="true"/> for releasing all unmanaged as well as managed resources. <see langword="false"/> for releasing only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            // The base control is disposed before the session. The session is disposed only on
            // explicit disposal.
            base.Dispose(disposing);

            if (disposing)
                session.Dispose();
        }

        #endregion Methods (protected)

        #region connect

        /// <overloads>
        /// <summary>
        /// Establishes a secure SSH 2 connection to the server.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Establishes a secure SSH 2 connection to the server.
        /// </summary>
        [AsyncMethod(BothStyles = true)]
        public void Connect()
        {
            // The same checks are repeated in BeginConnect and ConnectAsync, so invalid settings
            // always throw on the caller's thread, before any background work starts.
            if (session.IsConnected)
                throw new SshException(SshExceptions.AlreadyConnectedToTheServer);

            // Surrounding whitespace is dropped, so "  host " becomes "host". A whitespace-only
            // name ends up empty and is rejected.
            string host = serverName.Trim();
            if (host.Length == 0)
                throw new SshException("Hostname cannot be empty.");
            if (!ProxySocket.IsValidHost(host))
                throw new SshException("Hostname is invalid.");

            // Example: 0 and 65536 are rejected, while 1 and 65535 are accepted.
            if (serverPort < 1 || serverPort > 65535)
                throw new SshException("Port is out of range of valid values.");

            Connect(host, serverPort);
        }

        /// <summary>
        /// Shared by the synchronous and asynchronous paths. It expects a host and port that have
        /// already been validated.
        /// </summary>
        private void Connect(string host, int port)
        {
            session.Connect(host, port);

            // If Login throws, the finally block disconnects. This keeps the session from staying
            // connected but unauthenticated, which would make the next Connect fail with "already
            // connected". The exception still propagates.
            bool connected = false;
            try
            {
                session.Login(userName, userPassword, userPrivateKey);
                connected = true;
            }
            finally
            {
                if (!connected)
                    session.Disconnect();
            }

            // The terminal is bound only after login succeeds.
            Bind(session);

            // On the asynchronous paths this runs on a worker thread. Invoke raises Connected on
            // the control's UI thread and waits for the handlers to return.
            if (InvokeRequired)
            {
                Invoke(new Action<EventArgs>(OnConnected), EventArgs.Empty);
                return;
            }
            OnConnected(EventArgs.Empty);
        }

        #endregion connect

        #region disconnect

        /// <summary>
        /// Gracefully discards a secure SSH 2 connection to the server.
        /// </summary>
        public new void Disconnect()
        {
            // Unbinding comes before disconnecting. Disconnected is raised only if the session was
            // still connected.
            Unbind();

            if (session.IsConnected)
            {
                session.Disconnect();
                OnDisconnected(EventArgs.Empty);
            }
        }

        #endregion disconnect

        /// <summary>
        /// taskBased is true when called from StartTask and false when called from BeginConnect.
        /// </summary>
        private static IAsyncResult BeginAsyncMethod(bool taskBased, SshTerminalControl instance, AsyncMethodId method, AsyncCallback callback, object state, params object[] args)
        {
            SshAsyncResult asyncResult = new SshAsyncResult(taskBased, new SshAsyncResult.MethodHandler(DispatchAsyncMethod), instance, method, null, callback, state, args);

            asyncResult.Start();

            return asyncResult;
        }

        /// <summary>
        /// Hands back the error instead of throwing it, so StartTask can map it onto the task's
        /// state.
        /// </summary>
        private static object TryEndAsyncMethod(IAsyncResult asyncResult, SshTerminalControl instance, string methodName, out Exception error, params Enum[] methods)
        {
            SshAsyncResult result = SshAsyncResult.End(asyncResult, instance, methodName, methods);

            error = result.Error;

            return result.Result;
        }

        private static object EndAsyncMethod(IAsyncResult asyncResult, SshTerminalControl instance, string methodName, params Enum[] methods)
        {
            Exception error;

            object result = TryEndAsyncMethod(asyncResult, instance, methodName, out error, methods);

            if (error != null)
                throw error;

            return result;
        }

        /// <summary>
        /// Returns false for every method, so StartTask never reads the task's exception.
        /// </summary>
        private static bool ShouldObserveException(object instance, AsyncMethodId method)
        {
            return false;
        }

        /// <summary>
        /// args arrive as host and then port, the order in which BeginConnect and ConnectAsync pass
        /// them. Any other method id throws.
        /// </summary>
        private static object DispatchAsyncMethod(object instance, Enum method, object[] args)
        {
            SshTerminalControl control = (SshTerminalControl)instance;
            AsyncMethodId methodId = (AsyncMethodId)method;

            if (methodId == AsyncMethodId.Connect)
            {
                control.Connect((string)args[0], (int)args[1]);

                return null;
            }

            throw new InvalidOperationException("Invalid asynchronous method.");
        }

        #region Asynchronous methods

        private enum AsyncMethodId
        {
            Connect = 0
        }

        private delegate TResult ResultConverter<out TResult, TSource>(TSource source);

        private static Task<TResult> StartTask<TResult, TSource>(SshTerminalControl instance, AsyncMethodId method, ResultConverter<TResult, TSource> converter, object state, params object[] args)
        {
            // state becomes the AsyncState of the returned task.
            TaskCompletionSource<TResult> completion = new TaskCompletionSource<TResult>(state);

            bool observeException = ShouldObserveException(instance, method);

            // The outcome maps onto the task as follows. No error sets the result,
            // OperationCanceledException cancels the task, and any other error faults it.
            // Exceptions thrown while ending or converting are routed the same way.
            AsyncCallback callback = delegate (IAsyncResult asyncResult)
            {
                try
                {
                    Exception error;
                    object result = TryEndAsyncMethod(asyncResult, instance, null, out error, method);

                    if (error == null)
                    {
                        TResult value;

                        if (converter != null)
                            value = converter((TSource)result);
                        else
                            value = (TResult)result;

                        completion.TrySetResult(value);
                    }
                    else if (error is OperationCanceledException)
                    {
                        completion.TrySetCanceled();
                    }
                    else
                    {
                        completion.TrySetException(error);
                    }
                }
                catch (OperationCanceledException)
                {
                    completion.TrySetCanceled();
                }
                catch (Exception ex)
                {
                    completion.TrySetException(ex);
                }

                if (observeException)
                {
                    // Reading Exception marks a faulted task's exception as observed, so it is not
                    // reported as unobserved.
                    AggregateException observed = completion.Task.Exception;
                }
            };

            // The returned IAsyncResult is not needed, because completion arrives only through the
            // callback.
            BeginAsyncMethod(true, instance, method, callback, state, args);

            return completion.Task;
        }

        private static Task<TResult> StartTask<TResult>(SshTerminalControl instance, AsyncMethodId method, object state, params object[] args)
        {
            return StartTask<TResult, TResult>(instance, method, null, state, args);
        }

        /// <summary>
        /// Begins an asynchronous connection to the server.
        /// </summary>
        /// <param name="callback">The asynchronous operation to call after the connection is established.</param>
        /// <param name="state">Any state information.</param>
        /// <returns>
        /// An <strong>IAsyncResult</strong> interface that references the asynchronous connection.
        /// </returns>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public IAsyncResult BeginConnect(AsyncCallback callback, object state)
        {
            if (session.IsConnected)
                throw new SshException(SshExceptions.AlreadyConnectedToTheServer);

            string host = serverName.Trim();

            if (host.Length == 0)
                throw new SshException("Hostname cannot be empty.");

            if (!ProxySocket.IsValidHost(host))
                throw new SshException("Hostname is invalid.");

            if (serverPort < 1 || serverPort > 65535)
                throw new SshException("Port is out of range of valid values.");

            // Host and port are captured now, so later changes to ServerName or ServerPort do not
            // affect this operation.
            IAsyncResult asyncResult = BeginAsyncMethod(false, this, AsyncMethodId.Connect, callback, state, host, serverPort);

            return asyncResult;
        }

        /// <summary>
        /// An asynchronous operation to connect to the server.
        /// </summary>
        /// <param name="state">Any state information.</param>
        public Task ConnectAsync(object state = null)
        {
            if (session.IsConnected)
                throw new SshException(SshExceptions.AlreadyConnectedToTheServer);

            string host = serverName.Trim();
            if (host.Length == 0)
                throw new SshException("Hostname cannot be empty.");
            if (!ProxySocket.IsValidHost(host))
                throw new SshException("Hostname is invalid.");

            if (serverPort < 1 || serverPort > 65535)
                throw new SshException("Port is out of range of valid values.");

            // Errors thrown above surface directly from this call, not as a faulted task.
            Task task = StartTask<object>(this, AsyncMethodId.Connect, state, host, serverPort);

            return task;
        }

        /// <summary>
        /// Terminates pending asynchronous connect operation and blocks until it completes.
        /// </summary>
        /// <param name="asyncResult">The reference pointer to a pending asynchronous connection.</param>
        [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public void EndConnect(IAsyncResult asyncResult)
        {
            // Rethrows on this thread any error raised by the connect operation.
            EndAsyncMethod(asyncResult, this, "Connect", AsyncMethodId.Connect);
        }

        #endregion
    }
}
