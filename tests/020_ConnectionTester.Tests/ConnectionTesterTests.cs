using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ConnectionTester.Tests
{
    public class ConnectionTesterTests
    {
        private static string RunTester(string arguments)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConnectionTester.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        [Fact]
        public void ScanOfLocalhostRunsEveryStep()
        {
            string text = RunTester("127.0.0.1 WORKGROUP\\tester Tester-Pass1");
            Assert.Contains("\tPing ok.", text);
            Assert.Contains("\t135 closed (EPMAP)", text);
            Assert.Contains("127.0.0.1 resolved to: 127.0.0.1", text);
            Assert.Contains("Checking Task Scheduler", text);
            Assert.EndsWith("Done.\n", text.Replace("\r", ""));
        }

        [Fact]
        public void ScanWithLoginWithoutDomainPutsKerberosLogLevelBack()
        {
            const string key = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Lsa\Kerberos\Parameters";
            object before = Registry.GetValue(key, "LogLevel", 0) ?? 0;
            string text = RunTester("127.0.0.1 tester Tester-Pass1");
            Assert.DoesNotContain("Index was outside", text);
            Assert.Equal(before, Registry.GetValue(key, "LogLevel", 0));
        }
    }
}
