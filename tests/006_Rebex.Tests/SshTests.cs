using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using TesterCore_SSH;
using Xunit;

// One test at a time: Mono 6.8 crashed now and then (SIGSEGV in its class loader) while four test
// classes were JIT-compiled on parallel threads at the start of the run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rebex.Tests
{
    public class SshTests
    {
        const string Host = "127.0.0.1", Pwd = "Tester-Pass1";

        [Fact]
        public void ScanSshRunsCommandsWithSudoPassword()
        {
            var res = SshScanning.scanSsh(Host, new Dictionary<string, string> { { "who", "whoami" }, { "pass", "echo <sudopass>" }, { "none", "true" } }, "tester", Pwd, 9150, 10000, true);
            Assert.StartsWith("SSH-2.0-OpenSSH", res["SSH server"]);
            Assert.Equal("tester", res["who"]);
            Assert.Equal(Pwd, res["pass"]);
            Assert.Equal("No result", res["none"]);
            Assert.Contains("Connecting to 127.0.0.1:9150", res["Debug log"]);
        }

        [Fact]
        public void ScanSshWrongPasswordGoesToError()
        {
            var res = SshScanning.scanSsh(Host, new Dictionary<string, string> { { "who", "whoami" } }, "tester", "bad", 9150, 10000);
            Assert.True(res.ContainsKey("Error"));
            Assert.False(res.ContainsKey("who"));
        }

        [Fact]
        public void ScanDracReadsVirtualTerminal()
        {
            string res = SshScanning.scanDrac(Host, "drac", Pwd);
            Assert.Contains("enabledstate = enabled", res);
        }

        [Fact]
        public void ScanDracKeepsOutputArrivingOverSeconds()
        {
            // A controller answering a line at a time for about five seconds, then hanging up.
            string bin = "/home/tester/bin", script = bin + "/smclp";
            Directory.CreateDirectory(bin);
            File.WriteAllText(script, "#!/bin/sh\nfor i in $(seq 100); do echo \"line $i\"; sleep 0.05; done\nkill -9 $PPID\n");
            Process.Start("chmod", "755 " + script).WaitForExit();
            try { Assert.Contains("line 100", SshScanning.scanDrac(Host, "tester", Pwd)); }
            finally { Directory.Delete(bin, true); }
        }

        [Fact]
        public void AlgorithmTest()
        {
            var res = SshScanning.testSshAlgorithms(Host, "tester", Pwd, 10000);
            Assert.Equal("Linux", res[0]["uname"]);
            Assert.Equal("Linux", res.Single(r => r["Alghorithms"] == "aes128-ctr")["uname"]);
            Assert.True(res.Single(r => r["Alghorithms"] == "arcfour").ContainsKey("Error"));
        }

        [Fact]
        public void AlgorithmTestWithWrongPasswordReportsError()
        {
            var res = SshScanning.testAlgorithms(null, Host, "tester", "bad", 10000);
            Assert.Contains("Permission denied", res["Error"]);
        }

        [Fact]
        public void ScanMacParsesProfilerPlist()
        {
            var res = MacScanning.scanMac(Host, "SPHardwareDataType", "mac", Pwd, 10000);
            Assert.Equal(System.Environment.MachineName, res[0]["name"]);
        }

        [Fact]
        public void ScansCloseTheirConnections()
        {
            int before = OpenSshConnections();
            MacScanning.scanMac(Host, "SPHardwareDataType", "mac", Pwd, 10000);
            SshScanning.testAlgorithms(null, Host, "tester", Pwd, 10000);
            SshScanning.scanSsh(Host, new Dictionary<string, string> { { "who", "whoami" } }, "tester", Pwd, 9150, 10000);
            Assert.Equal(before, OpenSshConnections());
        }

        static int OpenSshConnections()
        {
            return IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpConnections().Count(c => c.State == TcpState.Established && (c.RemoteEndPoint.Port == 22 || c.RemoteEndPoint.Port == 9150));
        }
    }
}
