using TesterCore;
using Xunit;

namespace Rebex.Tests
{
    public class ScanningMethodsTests
    {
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
