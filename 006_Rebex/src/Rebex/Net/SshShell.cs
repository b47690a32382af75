/*
 * Shell bound to an SSH channel through SshShellChannel, exposing shell detection to internal
 * callers.
 */
using Rebex.TerminalEmulation;

namespace Rebex.Net
{
	internal class SshShell : Shell
	{
		internal SshShell(Ssh session, SshChannel channel, ShellChannelOptions options)
			: base(new SshShellChannel(session, channel, options))
		{
		}

		internal void PerformDetectKnownShell()
		{
			DetectKnownShell();
		}
	}
}
