/*
 * Adapts an SSH channel to the terminal-emulation shell channel contract by passing reads, writes,
 * polling, terminal sizing and break requests through to the channel, with each send, receive and
 * resize also passed to the ssh object's EL method. A local closed flag and the channel's buffered
 * byte count decide together whether the shell still counts as connected. Break handling depends
 * on the optional terminal options given at construction.
 */
namespace Rebex.Net
{
    internal class SshShellChannel : Rebex.TerminalEmulation.ShellChannel
    {
        public const string A = "vt100";
        public const int B = 80;
        public const int C = 25;
        private Rebex.Net.Ssh ssh;
        private Rebex.Net.SshChannel channel;
        private bool closed;
        private readonly Rebex.TerminalEmulation.ShellChannelOptions options;
        private readonly Rebex.TerminalEmulation.TerminalOptions terminalOptions;
        /// <summary>
        /// Chains to the full constructor with null terminal options, so SendBreak later uses the
        /// default break sequence.
        /// </summary>
        internal SshShellChannel(Rebex.Net.Ssh ssh, Rebex.Net.SshChannel channel, Rebex.TerminalEmulation.ShellChannelOptions options) : this(ssh, channel, options, null)
        {
        }
        internal SshShellChannel(Rebex.Net.Ssh ssh, Rebex.Net.SshChannel channel, Rebex.TerminalEmulation.ShellChannelOptions options, Rebex.TerminalEmulation.TerminalOptions terminalOptions)
        {
            this.ssh = ssh;
            this.channel = channel;
            this.options = options;
            this.terminalOptions = terminalOptions;
        }
        private static readonly byte[] ControlCSequence = new byte[]{3};
        private static readonly byte[] ControlXSequence = new byte[]{24};
        private static readonly byte[] ControlZSequence = new byte[]{26};
        public override Rebex.TerminalEmulation.ShellChannelOptions Options { get { return this.options; } }
        public override int Available { get { return this.channel.GetAvailable(); } }
        public override bool Connected
        {
            get
            {
                // Buffered data counts as connected even after the channel or this wrapper has
                // closed, so a reader can still drain the remaining output.
                if (this.channel.GetAvailable() > 0)
                {
                    return true;
                }
                return this.channel.State == Rebex.Net.SshChannelState.Connected && !this.closed;
            }
        }
        public override int ExitCode
        {
            get
            {
                Rebex.Net.SshChannelExitStatus status = this.channel.ExitStatus;
                // With no exit status yet, the result is 0, which looks the same as a command that
                // exited with code 0.
                if (status == null)
                {
                    return 0;
                }
                return (int)status.ExitCode;
            }
        }
        public override int TerminalWidth { get { return this.channel.TerminalWidth; } }
        public override int TerminalHeight { get { return this.channel.TerminalHeight; } }
        public override Rebex.TerminalEmulation.ShellChannelState GetConnectionState()
        {
            // Locks on the channel so the buffered-data check and the state check see one
            // consistent moment; the outcome matches the Connected property.
            lock (this.channel)
            {
                if (this.channel.GetAvailable() > 0)
                {
                    return Rebex.TerminalEmulation.ShellChannelState.Connected;
                }
                if (this.channel.State == Rebex.Net.SshChannelState.Connected && !this.closed)
                {
                    return Rebex.TerminalEmulation.ShellChannelState.Connected;
                }
                return Rebex.TerminalEmulation.ShellChannelState.NotConnected;
            }
        }
        public override Rebex.TerminalEmulation.PollResult Poll(int microSeconds)
        {
            lock (this.channel)
            {
                // A readable channel with nothing buffered means end of stream, so it is reported
                // as Closed rather than as data.
                if (!this.channel.Poll(microSeconds, Rebex.Net.SocketSelectMode.SelectRead))
                {
                    return Rebex.TerminalEmulation.PollResult.NoData;
                }
                if (this.channel.Available > 0)
                {
                    return Rebex.TerminalEmulation.PollResult.DataAvailable;
                }
                return Rebex.TerminalEmulation.PollResult.Closed;
            }
        }
        public override int Send(byte[] buffer, int offset, int count)
        {
            int sent = this.channel.Send(buffer, offset, count);
            this.ssh.EL(Rebex.Net.LogLevel.Debug, "Info", "Sent {0} bytes of data.", new object[]{sent});
            // The count returned by the channel, not the requested count, is what is returned and
            // passed on here.
            this.ssh.EL(Rebex.Net.LogLevel.Verbose, "Info", "Sent data: ", buffer, offset, sent);
            return sent;
        }
        public override int Receive(byte[] buffer, int offset, int count)
        {
            int received = this.channel.Receive(buffer, offset, count);
            this.ssh.EL(Rebex.Net.LogLevel.Debug, "Info", "Received {0} bytes of data.", new object[]{received});
            this.ssh.EL(Rebex.Net.LogLevel.Verbose, "Info", "Received data: ", buffer, offset, received);
            return received;
        }
        public override void SetTerminalSize(int width, int height)
        {
            this.channel.SetTerminalSize(width, height);
            this.ssh.EL(Rebex.Net.LogLevel.Debug, "Info", "Set terminal size to {0}x{1}.", new object[]{width, height});
        }
        public override void SendBreak(int breakLength)
        {
            // send the break sequence
            Rebex.TerminalEmulation.BreakSequence sequence = Rebex.TerminalEmulation.BreakSequence.Default;
            // Only the constructor supplies terminal options, so a shell built with the
            // three-argument constructor always reaches the default case.
            if (this.terminalOptions == null)
            {
                sequence = Rebex.TerminalEmulation.BreakSequence.Default;
            }
            else
            {
                sequence = this.terminalOptions.BreakSequence;
            }
            switch (sequence)
            {
                // The default case covers Default and any sequence not listed below; only this
                // path uses breakLength, while the control-character cases ignore it.
                default:
                    this.channel.SendBreak(breakLength);
                    break;
                case Rebex.TerminalEmulation.BreakSequence.ControlC:
                    // Sends the single control byte as ordinary data through Send, so it takes the
                    // same path as typed input.
                    this.Send(ControlCSequence, 0, ControlCSequence.Length);
                    break;
                case Rebex.TerminalEmulation.BreakSequence.ControlX:
                    this.Send(ControlXSequence, 0, ControlXSequence.Length);
                    break;
                case Rebex.TerminalEmulation.BreakSequence.ControlZ:
                    this.Send(ControlZSequence, 0, ControlZSequence.Length);
                    break;
            }
        }

        public override bool TreatExtendedDataAsNormal
        {
            get
            {
                // Any mode other than TreatAsNormalData, including Discard, reads back as false.
                return this.channel.ExtendedDataMode == Rebex.Net.SshChannelExtendedDataMode.TreatAsNormalData;
            }
            set
            {
                if (value)
                {
                    this.channel.ExtendedDataMode = Rebex.Net.SshChannelExtendedDataMode.TreatAsNormalData;
                }
                else
                {
                    // Setting false discards extended data instead of keeping it apart from normal
                    // output.
                    this.channel.ExtendedDataMode = Rebex.Net.SshChannelExtendedDataMode.Discard;
                }
            }
        }

        public override void Close()
        {
            // Repeated calls return early, so the channel is closed at most once.
            if (this.closed)
            {
                return;
            }
            if (this.channel != null)
            {
                this.channel.Close();
            }
            // The flag is set even when there is no channel, which makes Connected false unless
            // data is still buffered.
            this.closed = true;
        }
    }
}
