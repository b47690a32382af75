using TesterCore;
using Xunit;

namespace Rebex.Tests
{
    public class ScanningMethodsTests
    {
        [Fact]
        public void PortsAndPing()
        {
            var res = ScanningMethods.checkAllPorts("127.0.0.1", new[] { 9150, 9159 }, 2000);
            Assert.True(res[9150]);
            Assert.False(res[9159]);
            Assert.True(ScanningMethods.ping("127.0.0.1", 2000));
        }

        [Fact]
        public void NetbiosProbeWithoutAnswerIsEmpty()
        {
            Assert.Empty(ScanningMethods.NetbiosProbe("127.0.0.1", 500));
        }

        [Fact]
        public void SetRegistryValueReturnsPreviousValue()
        {
            ScanningMethods.setRegistryValue(@"SOFTWARE\TesterCoreTest", "LogLevel", 7);
            Assert.Equal(7, ScanningMethods.setRegistryValue(@"SOFTWARE\TesterCoreTest", "LogLevel", 1));
        }
    }
}
