/*
 * Exposes an SSH session as an ISocket whose connection is a TCP/IP tunnel channel opened through
 * that session. A socket is either built around an existing channel or given only a session and
 * later bound to a channel by Connect or BeginConnect; until then the channel is null and Send and
 * Receive throw. Reads, writes, polling and closing go to the channel, while timeout and factory
 * come from the session. Asynchronous connect runs one of the two Connect overloads, found by
 * reflection once per type, through AsyncMethodResult, and EndConnect rethrows any failure as an
 * SshException. Listening, accepting and asynchronous send or receive throw NotSupportedException.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Rebex.Net;


namespace Rebex.Net
{
	internal class SshSocket : ISocket
	{
		private readonly SshSession _session;
		/// <summary>
		/// Null until a Connect overload assigns the tunnel, unless the channel constructor
		/// supplied it; each Connect call replaces it.
		/// </summary>
		private SshChannel _channel;
		/// <summary>
		/// Remembers which Connect overload the latest BeginConnect started, so EndConnect ends the
		/// call with the same MethodInfo.
		/// </summary>
		private MethodInfo _connectMethod;
		private static readonly MethodInfo ConnectEndPointMethod;
		private static readonly MethodInfo ConnectHostMethod;

		internal SshSocket(SshSession session)
		{
			this._session = session;
		}

		/// <summary>
		/// Wraps an already open channel; the session is taken from the channel, so both refer to
		/// the same connection.
		/// </summary>
		internal SshSocket(SshChannel channel)
		{
			this._session = channel.Session;
			this._channel = channel;
		}

		/// <summary>
		/// Resolves the public Connect overloads once by their exact parameter types, for use by
		/// BeginConnect and EndConnect.
		/// </summary>
		static SshSocket()
		{
			MethodInfo endPointMethod = typeof(SshSocket).GetMethod("Connect", new Type[]
			{
				typeof(EndPoint)
			});
			SshSocket.ConnectEndPointMethod = endPointMethod;
			MethodInfo hostMethod = typeof(SshSocket).GetMethod("Connect", new Type[]
			{
				typeof(string),
				typeof(int)
			});
			SshSocket.ConnectHostMethod = hostMethod;
		}

		public ISocketFactory Factory
		{
			get
			{
				return this._session.ToSocketFactory();
			}
		}

		public int Timeout
		{
			get
			{
				return this._session.Timeout;
			}
			set
			{
			}
		}

		public int Available
		{
			get
			{
				// Keeps pumping the session until the channel holds data or no more can arrive. It
				// returns the buffered count when positive, and 0 once the channel is no longer
				// connected or the session cannot process incoming data; otherwise it flushes
				// outgoing data, processes incoming packets and checks again.
				while (true)
				{
					int a = this._channel.Available;
					if (a > 0)
					{
						return a;
					}
					if (this._channel.State != SshChannelState.Connected)
					{
						return 0;
					}
					if (!this._session.CanProcessIncoming)
					{
						return 0;
					}
					this._channel.Flush();
					this._channel.ProcessIncoming(false);
				}
			}
		}

		public bool Connected
		{
			get
			{
				// Buffered unread data counts as connected even after the channel has left the
				// Connected state, so a caller can still drain it.
				return this._channel != null && (this._channel.Available > 0 || this._channel.State == SshChannelState.Connected);
			}
		}

		SocketInformation ISocket.Information
		{
			get
			{
				return null;
			}
		}

		public EndPoint LocalEndPoint
		{
			get
			{
				return null;
			}
		}

		public EndPoint RemoteEndPoint
		{
			get
			{
				return null;
			}
		}

		public SocketState GetConnectionState()
		{
			if (this._channel == null)
			{
				return SocketState.NotConnected;
			}
			if (this._channel.Available > 0)
			{
				return SocketState.Connected;
			}
			if (this._channel.State == SshChannelState.Connected)
			{
				return SocketState.Connected;
			}
			return SocketState.NotConnected;
		}

		public bool Poll(int microSeconds, SocketSelectMode mode)
		{
			return this._channel.Poll(microSeconds, mode);
		}

		public void Connect(EndPoint remoteEP)
		{
			IPEndPoint a = remoteEP as IPEndPoint;
			if (a == null)
			{
				throw new ArgumentException("Only IPEndPoint is supported at the moment.");
			}
			this._channel = this._session.OpenTcpIpTunnel(a.Address.ToString(), a.Port);
		}

		public void Connect(string serverName, int serverPort)
		{
			this._channel = this._session.OpenTcpIpTunnel(serverName, serverPort);
		}

		public IAsyncResult BeginConnect(EndPoint remoteEP, AsyncCallback callback, object state)
		{
			IPEndPoint a = remoteEP as IPEndPoint;
			if (a == null)
			{
				throw new ArgumentException("Only IPEndPoint is supported at the moment.");
			}
			AsyncMethodResult c = new AsyncMethodResult(this, SshSocket.ConnectEndPointMethod, callback, state, new object[]
			{
				remoteEP
			});
			this._connectMethod = SshSocket.ConnectEndPointMethod;
			c.Start();
			return c;
		}

		public IAsyncResult BeginConnect(string serverName, int serverPort, AsyncCallback callback, object state)
		{
			AsyncMethodResult b = new AsyncMethodResult(this, SshSocket.ConnectHostMethod, callback, state, new object[]
			{
				serverName,
				serverPort
			});
			this._connectMethod = SshSocket.ConnectHostMethod;
			b.Start();
			return b;
		}

		public void EndConnect(IAsyncResult asyncResult)
		{
			// If no BeginConnect ran on this socket, the end-point overload is assumed.
			SshSocket.EndAsyncCall(this, asyncResult, this._connectMethod ?? SshSocket.ConnectEndPointMethod);
		}

		public IAsyncResult BeginListen(ISocket controlSocket, AsyncCallback callback, object state)
		{
			throw new NotSupportedException("The method or operation is not implemented.");
		}

		public EndPoint EndListen(IAsyncResult asyncResult)
		{
			throw new NotSupportedException("The method or operation is not implemented.");
		}

		public IAsyncResult BeginAccept(AsyncCallback callback, object state)
		{
			throw new NotSupportedException("The method or operation is not implemented.");
		}

		public ISocket EndAccept(IAsyncResult asyncResult)
		{
			throw new NotSupportedException("The method or operation is not implemented.");
		}

		public IAsyncResult BeginSend(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state)
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}

		public int EndSend(IAsyncResult asyncResult)
		{
			throw new NotSupportedException("The method or operation is not supported.");
		}

		public IAsyncResult BeginReceive(byte[] buffer, int offset, int count, SocketFlags socketFlags, AsyncCallback callback, object state)
		{
			throw new NotSupportedException("The method or operation is not implemented.");
		}

		public int EndReceive(IAsyncResult asyncResult)
		{
			throw new NotSupportedException("The method or operation is not implemented.");
		}

		public EndPoint Listen(ISocket controlSocket)
		{
			throw new NotSupportedException("The method or operation is not implemented.");
		}

		public ISocket Accept()
		{
			throw new NotSupportedException("The method or operation is not implemented.");
		}

		public int Send(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			// Before any Connect the socket has no channel, so data transfer is refused with
			// InvalidOperationException.
			if (this._channel == null)
			{
				throw new InvalidOperationException("Socket is not connected.");
			}
			return this._channel.Send(buffer, offset, count);
		}

		public int Receive(byte[] buffer, int offset, int count, SocketFlags socketFlags)
		{
			if (this._channel == null)
			{
				throw new InvalidOperationException("Socket is not connected.");
			}
			return this._channel.Receive(buffer, offset, count);
		}

		public void Shutdown(SocketShutdown how)
		{
		}

		public void Close()
		{
			if (this._channel != null)
			{
				this._channel.Close();
			}
		}

		/// <summary>
		/// Ends the call and returns its result. A failure comes back as an Exception object and is
		/// rethrown as a new SshException with the original as inner exception, keeping Reason and
		/// Remote when it was already an SshException and using None and false otherwise.
		/// </summary>
		private static object EndAsyncCall(object owner, IAsyncResult asyncResult, MethodInfo method)
		{
			AsyncMethodResult a = asyncResult as AsyncMethodResult;
			object b = a.End(owner, method);
			Exception ex = b as Exception;
			if (ex != null)
			{
				SshException ex2 = ex as SshException;
				if (ex2 != null)
				{
					throw new SshException(ex2.Reason, ex2.Remote, ex.Message, ex);
				}
				throw new SshException(SshExceptionReason.None, false, ex.Message, ex);
			}
			return b;
		}
	}
}
