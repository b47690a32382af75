using System.Threading;

namespace Rebex.Net
{
	/// <summary>
	/// Abstract base class for the network sessions.
	/// </summary>
	public abstract class NetworkSession
	{
		string userName;
		string serverName;
		int serverPort;

		/// <summary>
		/// Shared by every session type. It is incremented before use, so the first instance gets
		/// id 1.
		/// </summary>
		static int staticId = 0;
		readonly int instanceId;

		ILogWriter logWriter;
		#region basic properties
		static ILogWriter defaultLogWriter;

		/// <summary>
		/// A default LogWriter assigned to all new session objects (object instances) created.
		/// </summary>
		public static ILogWriter DefaultLogWriter
		{
			get { return defaultLogWriter; }
			set { defaultLogWriter = value; }
		}

		/// <summary>
		/// Gets UserName of associated with the connection.
		/// </summary>
		public string UserName
		{
			get { return userName; }
			/* Allows implenting classes to set the specified value in case of
			   delayed set up of the property. */
			protected set { userName = value; }
		}

		/// <summary>
		/// Gets the port which the session is connected to.
		/// </summary>
		public int ServerPort
		{
			get { return serverPort; }
			protected set { serverPort = value; }
		}

		/// <summary>
		/// Gets <c>string</c> that specifies the server the session is connected to.
		/// </summary>
		/// <value>
		/// The value of the host parameter of the Connect method that was used to connect to the host.
		/// </value>
		public string ServerName
		{
			get { return serverName; }
			/* Allows implenting classes to set the specified value in case of
			   delayed set up of the property. */
			protected set { serverName = value; }
		}

		/// <summary>
		/// Gets or sets the log writer for the current session.
		/// </summary>
		public virtual ILogWriter LogWriter
		{
			// Setting this affects only this session, not DefaultLogWriter.
			get { return logWriter; }
			set { logWriter = value; }
		}
		#endregion

		#region members hidden from publishing
		/// <summary>
		/// A unique Id of the currently active object, generated in the process of its creation.
		/// </summary>
		protected internal int InstanceId
		{
			get { return instanceId; }
		}

		/// <summary>
		/// Gets a value that determines if the session is connected to a server.
		/// </summary>
		public abstract bool IsConnected { get; }

		/// <summary>
		/// Gets a value that determines if the session was authenticated by a server.
		/// </summary>
		public abstract bool IsAuthenticated { get; } 
		#endregion

		#region constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="Rebex.Net.NetworkSession"/> class.
		/// </summary>
		protected NetworkSession()
		{
			// Interlocked keeps ids distinct when sessions are created on several threads at once.
			// After int.MaxValue instances the counter wraps to negative values.
			instanceId = Interlocked.Increment(ref staticId);
			// The default writer is read only once, here. Changing DefaultLogWriter later leaves
			// existing sessions unchanged. The field stays null when no default was set.
			this.logWriter = defaultLogWriter;
		} 
		#endregion
    }
}
