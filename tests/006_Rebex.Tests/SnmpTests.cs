using System.Collections.Generic;
using System.Linq;
using TesterCore_SNMP_51;
using Xunit;

namespace Rebex.Tests
{
    public class SnmpTests
    {
        const string Host = "127.0.0.1";

        [Fact]
        public void BasicScanReadsSystemGroup()
        {
            var res = new TesterCore_SNMP.SnmpScanner(Host, "public", 2000).getSnmpResult();
            Assert.Equal("tester-host", res["Hostname"]);
            Assert.Equal("Ver2", res["Snmp version"]);
            Assert.False(res.ContainsKey("Printer status"));
        }

        [Fact]
        public void BasicScanWithWrongCommunityGivesNull()
        {
            Assert.Null(new TesterCore_SNMP.SnmpScanner(Host, "wrong", 300).getSnmpResult());
        }

        [Theory]
        [InlineData(4, 0, "public")]
        [InlineData(3, 0x11, "md5des")]
        [InlineData(3, 0x22, "shaaes")]
        [InlineData(3, 0x01, "md5auth")]
        public void ProviderScanEachVersionAndSecurity(byte version, byte flags, string login)
        {
            var res = new SnmpScanner(Host, version, flags, login, "Auth-Pass1", "Priv-Pass1", 2000).getSnmpResult();
            Assert.StartsWith("1.3.6.1.4.1.8072", res["ObjectID"]);
            Assert.Contains("tester-host", res.Values);
        }

        [Fact]
        public void V3WrongPasswordEndsInErrorPath()
        {
            var provider = SnmpScanner.buildProvider(Host, 3, 0x11, "md5des", "Wrong-Pass", "Priv-Pass1", 500);
            Assert.Null(provider.Get("1.3.6.1.2.1.1.5.0"));
            Assert.Null(new SnmpScanner(provider).getSnmpResult());
        }

        [Fact]
        public void GetAndWalk()
        {
            var provider = SnmpScanner.buildProvider(Host, 2, 0, "public", "", "", 2000);
            Assert.Equal("tester-host", provider.Get("1.3.6.1.2.1.1.5.0").ToString());
            var v1 = SnmpScanner.buildProvider(Host, 1, 0, "public", "", "", 2000);
            Assert.Equal(provider.Walk("1.3.6.1.2.1.2.2.1.2").Values.Select(v => v.ToString()),
                v1.Walk("1.3.6.1.2.1.2.2.1.2").Values.Select(v => v.ToString()));
            Assert.Contains("lo", provider.Walk("1.3.6.1.2.1.2.2.1.2", "", 2).Values.Select(v => v.ToString()));
        }

        [Fact]
        public void InterfaceMap()
        {
            List<InterfaceInfo> list = new SnmpInterfaceScanner(SnmpScanner.buildProvider(Host, 2, 0, "public", "", "", 2000)).GetInterfaces();
            InterfaceInfo lo = list.Single(i => i.Descr == "lo");
            Assert.Equal("127.0.0.1", lo.IpAddress);
            Assert.Equal("255.0.0.0", lo.Mask);
        }

        [Fact]
        public void InterfaceMapWithWrongCommunityIsEmpty()
        {
            Assert.Empty(new SnmpInterfaceScanner(SnmpScanner.buildProvider(Host, 2, 0, "wrong", "", "", 100)).GetInterfaces());
        }

        [Fact]
        public void OlderSwitchScan()
        {
            var lines = new List<string>();
            SNMPInfo.SNMPInfo info = new SNMPInfo.Snmp().GetInfo(Host, "public", (t, i) => lines.Add(t), 2000);
            Assert.Contains(info.AllInterfaces, d => d.Descr == "lo" && d.IpAddress == "127.0.0.1");
            Assert.Contains("Starting interface scan", lines);
        }

        [Fact]
        public void OlderSwitchScanWithEmptyCommunityFindsNoInterfaces()
        {
            Assert.Empty(new SNMPInfo.Snmp().GetInfo(Host, "", (t, i) => { }, 100).AllInterfaces);
        }
    }
}
