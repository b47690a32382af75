// Stand-in for Rebex library types that are absent but named in the declarations of
// 006_Rebex/src/Rebex/Net/DeviceTester.cs (interfaces and delegates nothing here calls): names only.
namespace Rebex.Net
{
    public class TlsDebugEventArgs : System.EventArgs { }
}

namespace Rebex.Security.Certificates
{
    public class CertificateChain { }
    public class CertificateStore { }
}

namespace Rebex.Security.Cryptography.Pkcs
{
    public class SubjectIdentifier { }
    internal class DC { }
}

namespace Rebex.TerminalEmulation
{
    public class ActionRequestEventArgs : System.EventArgs { }
    public class DataReceivedEventArgs : System.EventArgs { }
    public class ErrorEventArgs : System.EventArgs { }
    public class RemoteResizeEventArgs : System.EventArgs { }
    public class TerminalOptions { }
    public abstract class ShellChannel { }
    public class TerminalScreen { }
    public class TerminalFont { }
    public class TerminalPalette { }
    public enum FunctionKey { }
}
