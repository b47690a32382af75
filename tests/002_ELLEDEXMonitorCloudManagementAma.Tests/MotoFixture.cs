using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ELLEDEX.Monitor.CloudManagement.Amazon.Tests
{
    /// <summary>
    /// Starts stubs/MotoServer on 127.0.0.1:9120 unless one already answers there, and empties it.
    /// </summary>
    public sealed class MotoFixture : IDisposable
    {
        private readonly Process process;

        public MotoFixture()
        {
            if (!Answers())
            {
                string script = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/MotoServer/moto_server.py"));
                process = Process.Start(new ProcessStartInfo("python3", "\"" + script + "\" -H 127.0.0.1 -p 9120") { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
                process.ErrorDataReceived += (s, e) => { };
                process.BeginErrorReadLine();
                process.BeginOutputReadLine();
                for (int i = 0; i < 100 && !Answers(); i++) Thread.Sleep(200);
            }
            using (var web = new WebClient()) web.UploadString("http://127.0.0.1:9120/moto-api/reset", "");
        }

        private static bool Answers()
        {
            try { using (new TcpClient("127.0.0.1", 9120)) return true; }
            catch (SocketException) { return false; }
        }

        public void Dispose()
        {
            if (process != null && !process.HasExited) process.Kill();
        }
    }
}
