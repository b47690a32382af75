// Stand-in for the absent engine of the Rebex SSH library (paid, not used here): only the members
// that 006_Rebex's TesterCore_SSH calls on Ssh, SshSession, SshParameters, SshException,
// LogWriterBase, Shell and VirtualTerminal, handing the protocol on to the SSH.NET package.
// Compiled into the 006_Rebex assembly next to the Rebex/ files that build (see 006_Rebex.csproj).
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Rebex.TerminalEmulation;
using Renci.SshNet;

namespace Rebex
{
    public interface ILogWriter
    {
        void Write(string message);
    }

    /// <summary>Log sink: subclasses receive each formatted line in WriteMessage.</summary>
    public abstract class LogWriterBase : ILogWriter
    {
        public void Write(string message)
        {
            WriteMessage(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message);
        }

        protected abstract void WriteMessage(string message);
    }
}

namespace Rebex.Net
{
    public class SshException : Exception
    {
        public SshException(string message, Exception inner) : base(message, inner) { }

        /// <summary>Wraps an SSH.NET failure; a disconnect sent by either side gives its SSH reason code.</summary>
        internal static SshException From(Exception ex)
        {
            var e = new SshException(ex.Message, ex);
            var ce = ex as Renci.SshNet.Common.SshConnectionException;
            if (ce != null) e.Data["ProtocolCode"] = (int)ce.DisconnectReason;
            return e;
        }
    }

    public class SshParameters
    {
        internal string[] EncryptionAlgorithms;

        /// <summary>Null keeps the default list.</summary>
        public void SetEncryptionAlgorithms(params string[] algorithms) { EncryptionAlgorithms = algorithms; }
    }

    public class SshSession
    {
        public string ServerIdentification { get; internal set; }
    }

    public class Ssh : NetworkSession, IDisposable
    {
        public const int DefaultPort = 22;
        private int timeout = 60000;
        private SshSession session;
        private SshClient client;

        public Ssh()
        {
            Settings = new SshSettings();
            Encoding = Encoding.UTF8;
        }

        public SshSettings Settings { get; set; }
        public Encoding Encoding { get; set; }
        public int Timeout { get { return timeout; } set { timeout = value < 1 ? -1 : Math.Max(value, 1000); } }
        public override bool IsConnected { get { return session != null; } }
        public override bool IsAuthenticated { get { return client != null && client.IsConnected; } }

        public SshSession Session
        {
            get
            {
                if (session == null) throw new InvalidOperationException("Not connected to the server.");
                return session;
            }
        }

        internal void Log(string message)
        {
            if (LogWriter != null) LogWriter.Write(message);
        }

        public void Connect(string serverName) { Connect(serverName, DefaultPort); }

        /// <summary>Opens the connection and reads the server's identification line.</summary>
        public void Connect(string serverName, int serverPort)
        {
            Log(string.Format("INFO Ssh: Connecting to {0}:{1}.", serverName, serverPort));
            try
            {
                using (var tcp = new TcpClient())
                {
                    if (!tcp.ConnectAsync(serverName, serverPort).Wait(timeout)) throw new TimeoutException("Connection attempt timed out.");
                    tcp.ReceiveTimeout = timeout;
                    var reader = new StreamReader(tcp.GetStream(), Encoding.ASCII);
                    string line;
                    while ((line = reader.ReadLine()) != null && !line.StartsWith("SSH-")) { }
                    if (line == null) throw new SshException("Connection closed by the server.", null);
                    session = new SshSession { ServerIdentification = line };
                }
            }
            catch (AggregateException ex) { throw SshException.From(ex.InnerException); }
            catch (SocketException ex) { throw SshException.From(ex); }
            ServerName = serverName;
            ServerPort = serverPort;
            Log("INFO Ssh: Server: " + session.ServerIdentification);
        }

        public void Login(string userName, string password)
        {
            if (session == null) throw new InvalidOperationException("Not connected to the server.");
            var info = new ConnectionInfo(ServerName, ServerPort, userName,
                new PasswordAuthenticationMethod(userName, password),
                new KeyboardInteractiveAuthenticationMethod(userName));
            ((KeyboardInteractiveAuthenticationMethod)info.AuthenticationMethods[1]).AuthenticationPrompt +=
                (s, e) => { foreach (var p in e.Prompts) p.Response = password; };
            info.Timeout = TimeSpan.FromMilliseconds(timeout < 0 ? int.MaxValue : timeout);
            info.Encoding = Encoding;
            string[] algorithms = Settings.SshParameters.EncryptionAlgorithms;
            if (algorithms != null)
                foreach (string name in info.Encryptions.Keys.ToList())
                    if (!algorithms.Contains(name)) info.Encryptions.Remove(name);
            var c = new SshClient(info);
            try
            {
                c.Connect();
            }
            catch (Exception ex)
            {
                c.Dispose();
                Log("ERROR Ssh: " + ex.Message);
                throw SshException.From(ex);
            }
            client = c;
            UserName = userName;
            Log(string.Format("INFO Ssh: Authenticated as {0}; cipher {1}.", userName, info.CurrentServerEncryption));
        }

        private SshClient Client
        {
            get
            {
                if (client == null) throw new InvalidOperationException("Not authenticated to the server.");
                return client;
            }
        }

        public string RunCommand(string command)
        {
            Rebex.TerminalEmulation.Shell shell = StartShell(ShellMode.Prompt);
            shell.SendCommand(command);
            return shell.ReadAll();
        }

        public Rebex.TerminalEmulation.Shell StartShell(ShellMode mode) { return new Rebex.TerminalEmulation.Shell(this, Client); }

        public VirtualTerminal StartVirtualTerminal()
        {
            return new VirtualTerminal(Client.CreateShellStream("xterm", 80, 25, 800, 600, 4096));
        }

        public void Dispose()
        {
            if (client != null) client.Dispose();
            client = null;
            session = null;
        }
    }
}

namespace Rebex.TerminalEmulation
{
    /// <summary>Runs each command sent and keeps its output (standard error included) for ReadAll.</summary>
    public class Shell
    {
        private readonly Rebex.Net.Ssh ssh;
        private readonly SshClient client;
        private string output = "";

        internal Shell(Rebex.Net.Ssh ssh, SshClient client) { this.ssh = ssh; this.client = client; }

        public Encoding Encoding { get; set; }

        public void SendCommand(string command)
        {
            ssh.Log("INFO Ssh: Executing command.");
            try
            {
                using (SshCommand cmd = client.CreateCommand(command, Encoding ?? ssh.Encoding))
                {
                    if (ssh.Timeout > 0) cmd.CommandTimeout = TimeSpan.FromMilliseconds(ssh.Timeout);
                    cmd.Execute();
                    output += cmd.Result + cmd.Error;
                }
            }
            catch (Exception ex) when (!(ex is Rebex.Net.SshException))
            {
                throw Rebex.Net.SshException.From(ex);
            }
        }

        public string ReadAll()
        {
            string s = output;
            output = "";
            return s;
        }
    }

    /// <summary>A pseudo terminal on the server: text in with SendToServer, out with Process/ReceivedData.</summary>
    public class VirtualTerminal : IDisposable
    {
        private readonly ShellStream stream;
        private bool closed;

        internal VirtualTerminal(ShellStream stream)
        {
            this.stream = stream;
            stream.Closed += (s, e) => closed = true;
        }

        public string ReceivedData { get; private set; }

        public void SendToServer(string text)
        {
            stream.Write(text);
            stream.Flush();
        }

        /// <summary>Waits up to timeout ms for output.</summary>
        public TerminalState Process(int timeout)
        {
            ReceivedData = null;
            DateTime until = DateTime.Now.AddMilliseconds(timeout);
            while (!stream.DataAvailable)
            {
                if (closed) return TerminalState.Disconnected;
                if (DateTime.Now >= until) return TerminalState.NoDataAvailable;
                Thread.Sleep(20);
            }
            ReceivedData = stream.Read();
            return TerminalState.DataReceived;
        }

        public void Dispose() { stream.Dispose(); }
    }
}
