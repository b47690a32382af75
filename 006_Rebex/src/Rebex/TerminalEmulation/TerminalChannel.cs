/*
 * Connects a terminal to a ShellChannel: it turns received bytes into text, encodes and sends
 * input, and records closure and exit code. SetChannel attaches a channel and clears any earlier
 * exit code; SetOptions supplies the TerminalOptions whose Encoding and FunctionKeysMode are read
 * by ReadText and Send, so it must come before them. ReadText keeps undecoded trailing bytes at
 * the start of readBuffer between calls, counted by pendingCount. Close, also triggered by Poll or
 * a zero-byte receive, detaches the channel, after which most methods return 0 or -1 or do
 * nothing.
 */
using System;
using System.IO;
using System.Text;

namespace Rebex.TerminalEmulation
{
	internal class TerminalChannel
	{
		public TerminalChannel()
		{
			// The char buffer holds decoded output and, in the per-byte branch of ReadText, serves
			// as a table indexed by byte value.
			this.readBuffer = new byte[16384];
			this.charBuffer = new char[256];
			this.sendStream = new MemoryStream(4);
		}

		public void SetChannel(ShellChannel channel)
		{
			this.channel = channel;
			this.exitCode = 0;
			this.hasExitCode = false;
		}

		public void SetOptions(TerminalOptions options)
		{
			this.options = options;
		}

		public int Poll(int timeout)
		{
			ShellChannel channel = this.channel;
			if (channel == null)
			{
				// Returns -1 when closed, 0 when no data, 1 when data is waiting.
				return -1;
			}
			switch (channel.Poll(timeout))
			{
				case PollResult.NoData:
					return 0;
				case PollResult.DataAvailable:
					return 1;
				default:
					// Any other poll result ends the session.
					this.Close();
					return -1;
			}
		}

		public int ReadText(StringBuilder output)
		{
			if (this.channel == null)
			{
				return 0;
			}
			this.UpdateEncoding();
			// New bytes go after those left pending by an earlier call.
			int received = this.channel.Receive(this.readBuffer, this.pendingCount, this.readBuffer.Length - this.pendingCount);
			// Zero bytes received means the remote side has closed.
			if (received == 0)
			{
				this.Close();
				return 0;
			}
			this.pendingCount += received;
			int total = 0;
			int index = 0;
			while (index < this.pendingCount)
			{
				char c;
				// The branch depends on charsetKind, set by UpdateEncoding for the current
				// encoding.
				switch (this.charsetKind)
				{
					case FKB.C:
					{
						int count = Math.Min(this.pendingCount - index, this.charBuffer.Length);
						// Flush is false, so the decoder itself keeps an incomplete multi-byte
						// sequence for the next call, and all bytes in the chunk count as
						// consumed.
						received = this.decoder.GetChars(this.readBuffer, index, count, this.charBuffer, 0, false);
						output.Append(this.charBuffer, 0, received);
						total += received;
						index += count;
						continue;
					}
					case FKB.B:
					{
						int lead = (int)this.readBuffer[index];
						if (lead < 128)
						{
							c = (char)lead;
							index++;
							break;
						}
						int length;
						// The lead byte gives the sequence length: 0xC3 masks to 0xC0, giving 2;
						// 0xE2 masks to 0xE0, giving 3; 0xF0 gives 4.
						if ((lead & 224) == 192)
						{
							length = 2;
						}
						else if ((lead & 240) == 224)
						{
							length = 3;
						}
						else if ((lead & 248) == 240)
						{
							length = 4;
						}
						else
						{
							// A continuation byte or other invalid lead byte becomes U+FFFD and
							// only that byte is skipped.
							c = '\ufffd';
							index++;
							break;
						}
						// An incomplete sequence moves to the buffer start for the next call: with
						// pendingCount 5 and lead 0xE2 at index 4, 4+3-1=6 is at least 5, so one
						// byte is kept.
						if (index + length - 1 >= this.pendingCount)
						{
							int remaining = this.pendingCount - index;
							Array.Copy(this.readBuffer, index, this.readBuffer, 0, remaining);
							this.pendingCount = remaining;
							return total;
						}
						received = this.encoding.GetChars(this.readBuffer, index, length, this.charBuffer, 0);
						output.Append(this.charBuffer, 0, received);
						total += received;
						index += length;
						continue;
					}
					default:
						// Each byte is looked up directly in charBuffer.
						c = this.charBuffer[(int)this.readBuffer[index]];
						index++;
						break;
				}
				output.Append(c);
				total++;
			}
			// Reached only when every byte was consumed, so nothing stays pending.
			this.pendingCount = 0;
			return total;
		}

		public void Send(string text)
		{
			if (this.channel == null)
			{
				return;
			}
			if (this.options.FunctionKeysMode == FunctionKeysMode.Pick)
			{
				this.sendStream.SetLength(0L);
				byte[] array = new byte[4];
				for (int i = 0; i < text.Length; i++)
				{
					char c = text[i];
					if (c >= '\uE000')
					{
						if (c <= '\uE0FF')
						{
							this.sendStream.WriteByte((byte)(text[i] & 255));
							continue;
						}
					}
					int count = this.options.Encoding.GetBytes(text, i, 1, array, 0);
					this.sendStream.Write(array, 0, count);
				}
				// GetBuffer avoids a copy; only the first Length bytes are valid.
				this.channel.Send(this.sendStream.GetBuffer(), 0, (int)this.sendStream.Length);
				return;
			}
			byte[] bytes = this.options.Encoding.GetBytes(text);
			this.channel.Send(bytes, 0, bytes.Length);
		}

		public void Send(byte[] data)
		{
			if (data == null)
			{
				throw new ArgumentNullException("data");
			}
			if (this.channel == null)
			{
				return;
			}
			this.channel.Send(data, 0, data.Length);
		}

		public void Close()
		{
			ShellChannel channel = this.channel;
			if (channel == null)
			{
				return;
			}
			// The local copy stays usable for reading the exit code after the field is cleared.
			channel.Close();
			this.channel = null;
			// An exit code is recorded only for channels opened with RemoteExecute.
			if ((channel.Options & ShellChannelOptions.RemoteExecute) != 0)
			{
				this.exitCode = channel.ExitCode;
				this.hasExitCode = true;
			}
		}

		public void SetTerminalSize(int width, int height)
		{
			if (this.channel == null)
			{
				return;
			}
			this.channel.SetTerminalSize(width, height);
		}

		public void SendBreak(int duration)
		{
			this.channel.SendBreak(duration);
		}

		/// <summary>
		/// Returns the default unless Close recorded an exit code since the last SetChannel.
		/// </summary>
		public int GetExitCode(int defaultValue)
		{
			if (this.hasExitCode)
			{
				return this.exitCode;
			}
			return defaultValue;
		}

		public bool TreatExtendedDataAsNormal
		{
			get
			{
				return this.channel.TreatExtendedDataAsNormal;
			}
			set
			{
				this.channel.TreatExtendedDataAsNormal = value;
			}
		}

		public int TerminalWidth
		{
			get
			{
				if (this.channel != null)
				{
					return this.channel.TerminalWidth;
				}
				return 0;
			}
		}

		public int TerminalHeight
		{
			get
			{
				if (this.channel != null)
				{
					return this.channel.TerminalHeight;
				}
				return 0;
			}
		}

		internal Encoding CurrentEncoding
		{
			get
			{
				// The encoding field stays null until the first ReadText, so this falls back to
				// the options.
				return this.encoding ?? this.options.Encoding;
			}
		}

		private void UpdateEncoding()
		{
			// A new decoder and charset kind are built only when options.Encoding differs from the
			// cached one, which also resets any partial decoder state.
			if (this.encoding == this.options.Encoding)
			{
				return;
			}
			this.encoding = this.options.Encoding;
			this.decoder = this.options.Encoding.GetDecoder();
			this.charsetKind = GKB.L(this.encoding, this.charBuffer);
		}

		private readonly byte[] readBuffer;

		private readonly char[] charBuffer;

		private readonly MemoryStream sendStream;

		private ShellChannel channel;

		private TerminalOptions options;

		private FKB charsetKind;

		private Encoding encoding;

		private Decoder decoder;

		private int pendingCount;

		private int exitCode;

		private bool hasExitCode;
	}
}
