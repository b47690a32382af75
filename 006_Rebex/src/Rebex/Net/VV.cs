/*
 * Runs connect, listen and accept on a direct socket through Begin/End pairs. Each Begin method
 * hands a named delegate and its arguments to BeginCall, and the matching End method passes the
 * same name to EndCall, which checks the pairing and turns a stored failure into a
 * ProxySocketException. Listen must come before Accept, because AcceptCore uses the listenSocket
 * field that ListenCore sets.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;

namespace Rebex.Net
{
	/// <summary>
	/// Direct connection.
	/// </summary>
	internal class VV : PV
	{
		private Socket listenSocket;

		public VV()
		{
		}

		private IAsyncResult BeginCall(AsyncCallback callback, object state, string methodName, Delegate method, params object[] args)
		{
            // With params, a lone null argument arrives as a null array; the one-element array
            // keeps that null as the single argument.
            if (args == null)
                args = new object[1];
			var result = new XU(methodName, method, callback, state, args);
			result.V();
			return result;
		}

        private object EndCall(IAsyncResult asyncResult, string methodName)
		{
            var call = asyncResult as XU;
			// The name check stops, for example, an Accept result from being ended by the Connect
			// End method.
			if (call == null || call.U != methodName)
			{
				string message = string.Format(
					CultureInfo.InvariantCulture,
					"The IAsyncResult object supplied to End{0} was not returned from the corresponding Begin{0} method on this class.",
					methodName);
                throw new ArgumentException(message, "asyncResult");
			}
            FC(call);
			object result = call.W();
			// A failure comes back as the Exception object itself, not as a thrown exception, so
			// it is thrown here.
			Exception error = result as Exception;
			if (error != null)
			{
				ProxySocketException proxyError = error as ProxySocketException;
				if (proxyError != null)
				{
					// Copies Status and ErrorCode into a new exception and keeps the original as
					// the inner exception.
					throw new ProxySocketException(proxyError.Message, proxyError.Status, proxyError.ErrorCode, proxyError);
				}
				throw new ProxySocketException("Asynchronous call exception.", ProxySocketExceptionStatus.AsyncError, error);
			}
			return result;
		}

		public override IAsyncResult NB(string A, int B, AsyncCallback C, object D)
		{
            // ConnectCore resolves the name whenever it is not null, so IPAddress.None is never
            // used here.
            IAsyncResult result = BeginCall(C, D, "Connect", new ConnectDelegate(ConnectCore), A, IPAddress.None, B);
			return result;
		}

		public override IAsyncResult NB(IPEndPoint A, AsyncCallback B, object C)
		{
			// A null name makes ConnectCore use the endpoint's address directly.
			return BeginCall(B, C, "Connect", new ConnectDelegate(ConnectCore), null, A.Address, A.Port);
		}

		public override IAsyncResult PB(AsyncCallback A, object B)
		{
			return BeginCall(A, B, "Accept", new AcceptDelegate(AcceptCore));
		}

		public override IAsyncResult OB(PV A, AsyncCallback B, object C)
		{
			IAsyncResult result = BeginCall(B, C, "Listen", new ListenDelegate(ListenCore), A);
			return result;
		}

		public override void QB(IAsyncResult A)
		{
			object result = EndCall(A, "Connect");
		}

		public override void SB(IAsyncResult A)
		{
			object result = EndCall(A, "Accept");
		}

		public override IPEndPoint RB(IAsyncResult A)
		{
            return (IPEndPoint)EndCall(A, "Listen");
		}

		internal void ConnectCore(string serverName, IPAddress serverAddress, int serverPort)
		{
            IPEndPoint endPoint;
			if (serverName != null)
			{
				IPHostEntry hostEntry;
				try
				{
                    serverName = ProxySocket.GB(serverName);
					hostEntry = Dns.GetHostEntry(serverName);
				}
				catch (Exception ex)
				{
					// Any error during name lookup is reported as NameResolutionFailure, not
					// ConnectFailure.
					throw new ProxySocketException(ex.Message, ProxySocketExceptionStatus.NameResolutionFailure, ex);
				}
				endPoint = ProxySocket.ToEndPoint(hostEntry, serverPort);
			}
			else
			{
				endPoint = new IPEndPoint(serverAddress, serverPort);
			}
			AddressFamily family = endPoint.AddressFamily;
			BC(AC(family), true);
			try
			{
				WB.Connect(endPoint);
			}
			catch (SocketException socketError)
			{
				throw new ProxySocketException(socketError, ProxySocketExceptionStatus.ConnectFailure);
			}
			catch (Exception ex)
			{
				throw new ProxySocketException(ex.Message, ProxySocketExceptionStatus.ConnectFailure, ex);
			}
		}

		public IPEndPoint ListenCore(PV controlSocket)
		{
			try
			{
				IPEndPoint localEndPoint = (IPEndPoint)controlSocket.WB.LocalEndPoint;
                // Uses the control socket's address family and local address, so the data listener
                // sits on the same interface.
                this.listenSocket = AC(localEndPoint.AddressFamily);
                J.C(this.listenSocket, localEndPoint.Address);
                this.listenSocket.Listen(0);
                // Returns the bound local endpoint, which includes the port the bind step chose.
                return (IPEndPoint)this.listenSocket.LocalEndPoint;
			}
			catch (SocketException ex)
			{
				throw new ProxySocketException(ex);
			}
		}

		public void AcceptCore()
		{
			try
			{
				Socket accepted = listenSocket.Accept();
				BC(accepted, false);
				// Closing the listener after the first accepted socket means each Listen serves
				// one connection.
				listenSocket.Close();
			}
			catch (SocketException ex)
			{
				throw new ProxySocketException(ex);
			}
		}

		public override void TB()
		{
			if (listenSocket != null)
			{
				listenSocket.Close();
			}
		}

        private delegate void ConnectDelegate(string serverName, IPAddress serverAddress, int serverPort);

        private delegate void AcceptDelegate();

        private delegate IPEndPoint ListenDelegate(PV controlSocket);
    }
}
