using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ConnectionTester.Tests
{
    public class ConnectionTesterTests
    {
        [Fact]
        public void ScanOfLocalhostRunsEveryStep()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConnectionTester.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" 127.0.0.1 WORKGROUP\\tester Tester-Pass1") { UseShellExecute = false, RedirectStandardOutput = true };
            string text;
            using (Process p = Process.Start(psi))
            {
                text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
            }
            Assert.Contains("\tPing ok.", text);
            Assert.Contains("\t135 closed (EPMAP)", text);
            Assert.Contains("127.0.0.1 resolved to: 127.0.0.1", text);
            Assert.Contains("Checking Task Scheduler", text);
            Assert.EndsWith("Done.\n", text.Replace("\r", ""));
        }
    }
}
