using System;

using System.Text;
using System.Globalization;
using System.Threading;
using System.Text.RegularExpressions;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Base class that implements high-level shell logic.
	/// </summary>
	public abstract class Shell
	{

		private const int ReadBufferSize = 1024;	// size of the buffer tail searched for the prompt
		private const int InitCommandTimeout = 50;	// wait for more data after a detected delimiter or prompt
		private const int RemoteCommandTimeout = 100;	// wait for more data after a detected question prompt
		private const int TimeoutLimit = 500;		// idle time after which a partial delimiter is no longer awaited
		private const int ProcessingDelay = 200;	// delay after a line while the shell is thinking

		public const char EndOfResponse = (char)0xFFFF;	// EOF++

		private bool open;					// open flag
		private readonly NKB adapter;		// shell adapter
		private readonly TerminalOptions options;	// associated shell options
		private ShellMode mode;				// initial shell mode
		private readonly StringBuilder readHelper = new StringBuilder();	// temporary read buffer
		private readonly StringBuilder readBuffer = new StringBuilder();	// buffer for data that have been read
		private readonly VLB outboundStripper;		// escape sequence stripper for received data
		private readonly VLB inboundStripper;		// data stripper for processing command echo
		private readonly StringBuilder processBuffer = new StringBuilder();	// buffer for processed command echo
		private int lastActivity;			// last shell activity timestamp
		private string lastRead;			// tail of the read buffer
		private int readExpentitePos;		// position of the end of response; -3 means waiting for welcome message, -2 means not evaluated yet, -1 means not found
		private int exitCodeAdvice;			// length of the EOR delimiter or prompt
		private bool delimiterMatched;		// end of response was detected by delimiter or prompt
		private int exitCode;				// last exit code
		private int timeoutOut = 60000;		// timeout in milliseconds
		private string lastMatchedPrompt;	// last matched prompt

		private string prefix;				// known shell command prefix
		private string suffix;				// known shell command suffix
		private string redirection;			// output redirection appended to commands
		private string reportExitAs;		// how to report return code of last command
		private string defaultPrompt;		// default prompt
		private Regex prompt;				// prompt, string/mask compiled to regex
		private bool stripEscapeSequences;	// strip esc. sequences

		private bool epochDetection;		// the shell echoes sent commands

		private bool isDosLike;				// command processor ignores redirections, dos-like exit codes

		private char charEolnChar;			// used by ReadChar() to handle eoln
		private bool readingOperationPending;	// already receiving
		private object converterSyncObject;	// protects critical region & our simple atomic value types

		/// <summary>
		/// Gets or sets connection timeout in milliseconds. If there is no activity on the connection for this time period, methods ReadAll(), ReadLine() and ReadChar()
		/// throw an exception. You can specify -1 for infinity timeout (no limit).
		/// </summary>
		/// <value>The timeout.</value>
		/// <exception cref="ArgumentOutOfRangeException">The <b>value</b> is out of range.</exception>
		public int Timeout
		{
			// int.MaxValue is reported as -1, meaning no limit.
			get { return (timeoutOut == int.MaxValue ? -1 : timeoutOut); }
			set
			{
				if (value < -1) throw HKB.WC("value", value, "Timeout is out of range of valid values.");

				// 0 and -1 both mean no limit; positive values below one second are raised to 1000
				// ms.
				if (value < 1)
				{
					timeoutOut = -1;
				}
				else if (value < 1000)
				{
					timeoutOut = 1000;
				}
				else
				{
					timeoutOut = value;
				}
			}
		}

		/// <summary>
		/// Gets whether the shell is connected.
		/// </summary>
		/// <value>true if connected, otherwise false.</value>
		public bool Connected
		{
			get { return open; }
		}

		/// <summary>
		/// Gets or sets a value that indicates whether the received character stream is stripped of escape sequences.
		/// </summary>
		/// <value><b>true</b> if stripping is enabled, <b>false</b> if disabled.</value>
		public bool StripEscapeSequences
		{
			get { return stripEscapeSequences; }
			set { stripEscapeSequences = value; }
		}

		/// <summary>
		/// Gets or sets the encoding to use.
		/// </summary>
		/// <value>The encoding.</value>
		public Encoding Encoding
		{
			get { return this.options.Encoding; }
			set { options.Encoding = value; }
		}

		/// <summary>
		/// Gets the shell mode.
		/// </summary>
		/// <value>The shell mode.</value>
		public ShellMode Mode
		{
			// A negative mode is reported as WellKnownShell.
			get { return (mode >= 0) ? mode : ShellMode.WellKnownShell; }
		}

		/// <summary>
		/// Gets or sets the string/mask/regexp of the prompt.
		/// </summary>
		/// <value>The prompt.</value>
		public string Prompt
		{
			get { return defaultPrompt; }
			set
			{
				defaultPrompt = value;

				if (value == null)
				{
					prompt = null;
					return;
				}

				if (value.StartsWith("regex:"))
				{
					value = value.Substring(6);
					value = ConvertRegex(value);
				}
				else if (value.StartsWith("mask:"))
				{
					value = value.Substring(5);
					value = ConvertMask(value);
				}
				else
				{
					// default - string (can start with 'string:')
					if (value.StartsWith("string:"))
					{
						value = value.Substring(7);
					}

					value = ConvertString(value);
				}

				prompt = new System.Text.RegularExpressions.Regex(value, RegexOptions.Multiline);
			}
		}

		/// <summary>
		/// Gets the last matched prompt.
		/// </summary>
		/// <value>The last matched prompt.</value>
		public string LastMatchedPrompt
		{
			get { return lastMatchedPrompt; }
		}

		/// <summary>
		/// Mask syntax: '*' matches any run and '?' any single character; everything else is
		/// literal. The result is anchored at the end, e.g. "user@*$ " becomes "user@.*\$ $".
		/// </summary>
		private static string ConvertMask(string value)
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];

				if (c < 0x20)
				{
					string message = String.Format(CultureInfo.InvariantCulture, "Prompt contains invalid character 0x{0:X2} at position {1}.", (int)c, i);
					throw new ArgumentException(message, "value");
				}

				// escape special characters
				if ("$()+.[\\^{}|".IndexOf(c) >= 0)
				{
					buffer.Append('\\');

				}
				else if (c == '*')
				{
					buffer.Append('.');
				}
				else if (c == '?')
				{
					c = '.';
				}

				buffer.Append(c);
			}

			buffer.Append('$');
			return buffer.ToString();
		}

		private static string ConvertString(string value)
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder();
			for (int i = 0; i < value.Length; i++)
			{
				char c = value[i];

				if (c < 0x20)
				{
					string message = String.Format(CultureInfo.InvariantCulture, "Prompt contains invalid character 0x{0:X2} at position {1}.", (int)c, i);
					throw new ArgumentException(message, "value");
				}

				// escape special characters
				if ("$()+.[\\^{}|*?".IndexOf(c) >= 0)
				{
					buffer.Append('\\');
				}

				buffer.Append(c);
			}

			buffer.Append('$');
			return buffer.ToString();
		}

		/// <summary>
		/// Makes sure the pattern ends with an anchoring '$'. A '$' preceded by an odd number of
		/// backslashes is a literal dollar, so a second '$' is appended; e.g. "a\$" becomes "a\$$".
		/// </summary>
		private static string ConvertRegex(string value)
		{
			if (!value.EndsWith("$"))
			{
				return value + "$";
			}

			int pos = value.Length - 2;
			while (pos >= 0)
			{
				if (value[pos] != '\\')
					break;
				pos--;
			}

			// value.Length - pos - 1 counts the '$' and the backslashes before it; an even count
			// for that range means an odd number of backslashes.
			if (((value.Length - pos) & 1) != 0)
			{
				// odd number of \ before $ -- dollar is literal
				return value + "$";
			}

			// even number of \ before $ -- dollar is an anchor
			return value;
		}

		/// <summary>
		/// Returns 0 when value is not a plain unsigned integer, since TryParse leaves num at 0 on
		/// failure.
		/// </summary>
		private static int GetIntValue(string value)
		{
			int num;
			bool result = int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out num);
			return num;
		}

		/// <summary>
		/// Gets a value indicating whether something is running.
		/// </summary>
		/// <value><c>true</c> if running; otherwise, <c>false</c>.</value>
		public bool IsRunning
		{
			get
			{
				bool lockTaken = false;
				object obj = this.converterSyncObject;
				try
				{
					Monitor.Enter(obj, ref lockTaken);
					if (!open && readBuffer.Length == 0) return false;	// connection is dead and we don't have any data to read
					if (readExpentitePos == -3) return false;					// we are idle, just waiting

					if (!delimiterMatched) return true;

					// The response still being received has been fully consumed only when the end
					// position is 0.
					return (readExpentitePos != 0);
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(obj);
					}
				}
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Shell"/> class.
		/// </summary>
		/// <param name="channel">shared channel</param>
		protected Shell(ShellChannel channel)
		{
			this.converterSyncObject = new object();
			this.open = true;
			this.adapter = new NKB();
			this.adapter.O(channel);
			this.options = new TerminalOptions();
			this.adapter.Q(this.options);
			this.outboundStripper = new VLB(this.options);
			this.inboundStripper = new VLB(this.options);
			// Channels that await a prompt start in the -3 state, so the welcome message is read
			// before the first command.
			if ((channel.Options & ShellChannelOptions.AwaitingPrompt) != 0)
			{
				readExpentitePos = -3;	// default operation is waiting
			}
			else
			{
				readExpentitePos = -2;	// default operation is read from_0
			}

			if ((channel.Options & ShellChannelOptions.RemoteExecute) != 0)
			{
				mode = ShellMode.RemoteScripting;
			}
			// Going through the setter also clears the compiled prompt regex.
			Prompt = null;
			stripEscapeSequences = true;

			charEolnChar = EndOfResponse;
		}

		private void BeginOperation()
		{
			lock (converterSyncObject)
			{
				if (readingOperationPending)
				{
					throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Another operation is pending.");
				}
				readingOperationPending = true;
			}
		}

		private void EndOperation()
		{
			lock (converterSyncObject)
			{
				readingOperationPending = false;
			}
		}

		/// <summary>
		/// Closes this instance.
		/// </summary>
		public void Close()
		{
			adapter.BB();
			open = false;
		}

		/// <summary>
		/// Gets the exit code of last executed command.
		/// </summary>
		/// <returns>
		/// Exit code.
		/// </returns>
		public int GetExitCode()
		{
			if (isDosLike && readExpentitePos == 0)
			{
				SendCommand("echo %ERRORLEVEL%");
				string code = ReadResponse(false, true, null);
				int i = code.IndexOf('\n');
				if (i > 0)
				{
					code = code.Substring(0, i).TrimEnd();
					exitCode = GetIntValue(code);
				}
			}
			return adapter.EB(exitCode);
		}

		/// <summary>
		/// Tries to detect known shell.
		/// </summary>
		/// <exception cref="TerminalException">The shell is not supported.</exception>
		protected void DetectKnownShell()
		{
			readExpentitePos = 0;	// switch to known shell mode
			prompt = null;			// we will use EOR detection
			defaultPrompt = null;
			mode = ShellMode.WellKnownShell;

			// The delimiter mixes the tick count in hex so ordinary command output is unlikely to
			// contain it by chance.
			string epoch = "qz-";
			int ticks = Environment.TickCount;	// collision possible, but really not big
			string epochRoot = epoch + ticks.ToString("X8", CultureInfo.InvariantCulture) + "-";
			reportExitAs = epochRoot + ":";

			SendCommand("echo y" + epochRoot + ":0");
			string output = ReadResponse(false, null);
			if (output == null)
			{
				throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - echo command not supported.");
			}

			// The echoed command ends right where the delimiter begins, so the shell echoes its
			// input and must keep doing so.
			if (output.EndsWith("echo y"))
			{
				// the shell echoes sent commands
				epochDetection = true;
				SkipResponse();
				output = ReadResponse(false, null);
				if (output != "y")
				{
					throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - unexpected echo command output.");
				}
			}

			adapter.FB = true;
			SendCommand("echo $? ; echo " + epochRoot + ":0");
			// CSH-family shells reject "$?" with one of these errors; passing them as question
			// prompts ends the read on the error instead of waiting for the timeout.
			output = ReadResponse(false, new string[] { "Illegal variable name.", "Variable syntax" });
			// cmd-style shells print "$? ; echo " literally, and the PROMPT is then set to the
			// delimiter so every command ends with it.
			if (output == "$? ; echo ")
			{
				// DOS-like command processor
				adapter.FB = false;
				SendCommand("set PROMPT=" + reportExitAs);
				isDosLike = true;

				// read ignored (e.g. already prompted garbage)
				output = ReadResponse(false, null);

				SendCommand("echo %ERRORLEVEL%");
				output = ReadResponse(false, null);

				// ERRORLEVEL must expand to 0 right after setup; anything else means exit codes
				// cannot be read.
				if (!output.StartsWith("0\n"))
				{
					throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - looks DOS-like but does not report exit code.");
				}

				suffix = " 2>&1";
				return;
			}

			string shellName = null;
			string statusVariable = "?";
			if (output == "Variable syntax\n" || output == "Illegal variable name.\n")
			{
				// special case, CSH or TCSH (and variants)
				delimiterMatched = true;
				shellName = "-csh";
				statusVariable = "status";
			}
			else
			{
				adapter.FB = false;
				// An empty "$?" means the shell uses $status instead of $? for the exit code.
				if (output == "\n")
				{
					SendCommand("echo $status ; echo " + epochRoot + ":0");
					output = ReadResponse(false, null);
					statusVariable = "status";
				}

				if (output != "0\n")
				{
					throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - unable to determine exit code.");
				}
			}

			suffix = " ; echo " + epochRoot + ":$" + statusVariable;

			if (!epochDetection)
			{
				if (shellName == null)
				{
					SendCommand("echo $0");
					output = ReadResponse(false, null);
					shellName = output.TrimEnd('\n', '\r');
					switch (shellName)
					{
					case "-csh":
					case "-tcsh":
						redirection = " >& /dev/stdout";
						break;
					case "-sh":
					case "-ksh":
					case "-bash":
						// Probes whether stderr reaches the session; if the output is empty, "
						// 2>&1" is prepended to the suffix.
						SendCommand("echo 0 >&2");
						output = ReadResponse(false, null);
						if (output.Length == 0)
						{
							// errors are not written to stdout
							suffix = " 2>&1" + suffix;
						}
						else if (output != "0\n")
						{
							throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unsupported shell - unable read response.");
						}
						break;
					default:
						throw new TerminalException(TerminalExceptionStatus.OperationFailure, string.Format("Unsupported shell '{0}'.", output));
					}
				}
			}
			else
			{
				// Echoing shells get the delimiter as a prefix instead, reporting the previous
				// command's status before the next runs.
				prefix = "echo " + reportExitAs + ":$" + statusVariable + " ; ";
			}

			SendCommand("unset TERM");
			output = ReadResponse(false, null);
		}

		/// <summary>
		/// Sends the specified command.
		/// </summary>
		/// <param name="command">The command.</param>
		public void SendCommand(string command)
		{
			SendCommand(command, false);
		}

		/// <summary>
		/// Sends the specified command.
		/// </summary>
		/// <param name="command">The command.</param>
		/// <param name="password">true if the command is a password that is not echoed.</param>
		public void SendCommand(string command, bool password)
		{
			if (command == null)
				throw new ArgumentNullException("command");

			for (int i = 0; i < command.Length; i++)
			{
				char c = command[i];
				if ((c >= 127 && c <= 159) || c < 0x20)
				{
					string message = String.Format(CultureInfo.InvariantCulture, "Command contains invalid character 0x{0:X2} at position {1}.", (int)c, i);
					throw new ArgumentException(message, "command");
				}
			}

			// A trailing backslash would escape the newline and join the appended suffix to the
			// command.
			if (command.EndsWith("\\"))
			{
				int last = command.Length - 1;
				string message = String.Format(CultureInfo.InvariantCulture, "Command contains invalid character 0x{0:X2} at position {1}.", (int)command[last], last);
				throw new ArgumentException(message, "command");
			}

			BeginOperation();
			try
			{
				exitCode = 0;
				if (mode != ShellMode.Prompt)
				{
					if (readExpentitePos != 0)
					{
						throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Cannot send command while running (response of previous command or welcome message has not been read - call ReadAll method first).");
					}

					// Drops the previous delimiter or prompt, which is still at the front of the
					// buffer.
					readBuffer.Remove(0, exitCodeAdvice);
					readExpentitePos = -2;

					if (!delimiterMatched)
					{
						SendData(command + "\n", true);
						if (epochDetection)
						{
							ReadResponse(true, null);
						}
						return;
					}

					if (redirection != null || suffix != null)
					{
						// strip comments
						int comment = command.IndexOf('#');
						if (comment >= 0)
						{
							command = command.Substring(0, comment);
						}
					}

					if (prefix != null)
					{
						command = prefix + command;
					}

					// Commands that already redirect output are left alone, so the added
					// redirection does not override theirs.
					if (redirection != null && command.IndexOf('>') < 0)
					{
						command += redirection;
					}

					if (suffix != null)
					{
						command += suffix;
					}

					bool strip = !epochDetection || !isDosLike;
					SendData(command + "\n", strip);
					if (strip)
					{
						if (!epochDetection)
						{
							return;
						}

						if (!isDosLike)
						{
							// skip the echoed command
							ReadResponse(false, null);
							if (readExpentitePos != 0)
							{
								// The echo was not fully detected; any further data within a
								// second means the stream is out of sync.
								if (adapter.R(1000) >= 0)
								{
									throw new TerminalException(TerminalExceptionStatus.ProcessingError, "Unable to process command.");
								}
							}
							else
							{
								readBuffer.Remove(0, exitCodeAdvice);
								readExpentitePos = -2;
							}
							return;
						}
					}
				}
				else
				{
					if (readExpentitePos == -3)
					{
						// read the welcome message
						readExpentitePos = -2;
						ReadResponse(false, null);
					}

					if (readExpentitePos != 0)
					{
						throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Cannot send command while running (response of previous command or welcome message has not been read - call ReadAll method first).");
					}

					readBuffer.Remove(0, exitCodeAdvice);
					readExpentitePos = -2;
					SendData(command + "\r", false);
				}

				try
				{
					// consume the echoed command
					while (command.Length > 0)
					{
						string echo = ReadResponse(true, false, false, true, null);
						if (password)
							break;

						if (echo == string.Empty)
							continue;

						ProcessEcho(inboundStripper, processBuffer, echo);
						if (processBuffer.Length > 0 && command.StartsWith(processBuffer.ToString()))
						{
							command = command.Substring(processBuffer.Length);
							continue;
						}

						if (command + '\r' == processBuffer.ToString())
						{
							command = string.Empty;
						}
						else
						{
							// An echo that does not match is an error, except when the connection
							// has closed after an "exit" command.
							if (echo != null || open)
							{
								throw new TerminalException(TerminalExceptionStatus.OperationFailure, "Unable to process command.");
							}

							if (command.Equals("exit", StringComparison.OrdinalIgnoreCase))
								break;

							throw new TerminalException(TerminalExceptionStatus.ReceivingError, "Connection closed.");
						}
					}

					readExpentitePos = -2;
				}
				finally
				{
					StripReadBuffer();
				}
			}
			finally
			{
				EndOperation();
			}
		}

		private void StripReadBuffer()
		{
			if (!stripEscapeSequences)
				return;

			string stripped = outboundStripper.VC(readBuffer);
			readBuffer.Length = 0;
			readBuffer.Append(stripped);
			lastRead = null;
		}

		/// <summary>
		/// Rebuilds what the terminal displays from the echoed text: padding spaces and cursor
		/// moves are reapplied and backspaces delete characters. If a redraw ends with a prompt
		/// followed by the current line, the method returns early.
		/// </summary>
		private void ProcessEcho(VLB stripper, StringBuilder output, string input)
		{
			stripper.OC();
			output.Length = 0;
			if (input == null)
				return;

			int skip = 0;
			for (int i = 0; i < input.Length; i++)
			{
				// A space followed by CR or BS is the terminal's wrap marker and is dropped
				// together with the control character.
				if (input[i] == ' ' && i + 1 < input.Length && (input[i + 1] == '\r' || input[i + 1] == '\b'))
				{
					i++;
					continue;
				}

				if (input[i] == '\r')
				{
					if (i + 1 == input.Length)
						return;

					if (input[i + 1] == '\r')
						continue;

					if (output.Length > 0)
					{
						// the line was redrawn
						input = input.Substring(i + 1).Replace(" \r", "").Replace(" \b", "");
						i = -1;
						string line = output.ToString();
						if (input.EndsWith(line, StringComparison.Ordinal))
						{
							string rest = input.Remove(input.Length - line.Length);
							Match match = FindLastMatch(prompt, rest);
							if (match != null && match.Index + match.Length == rest.Length)
								return;
						}
						output.Length = 0;
						continue;
					}
				}

				if (stripper.PC(input[i]))
				{
					if (stripper.HC)
					{
						// After a cursor jump, the number of characters the terminal will
						// overwrite is skipped; later padding spaces use up that count first.
						skip = adapter.T * stripper.IC;
						if (i + 1 < input.Length && (input[i + 1] == '\r' || input[i + 1] == '\b'))
						{
							i++;
						}
					}
					else if (stripper.JC)
					{
						int spaces = stripper.KC;
						if (skip > 0)
						{
							if (spaces < skip)
							{
								skip -= spaces;
								spaces = 0;
							}
							else
							{
								spaces -= skip;
								skip = 0;
							}
						}

						if (spaces > 0)
						{
							output.Append(' ', spaces);
						}
					}
					else if (stripper.LC)
					{
						int count = stripper.MC;
						if (count > output.Length)
							output.Length = 0;
						else
							output.Length -= count;
					}
				}
				else if (skip > 0)
				{
					skip--;
				}
				else
				{
					output.Append(input[i]);
				}
			}
		}

		private void SendData(string data, bool strip)
		{
			adapter.AB(data);
			ReceiveData(strip);
		}

		private int ReceiveData(bool strip)
		{
			bool stripAll = stripEscapeSequences && strip;
			int received = adapter.R(1000);
			if (received > 0)
			{
				if (!stripAll && !outboundStripper.GC)
				{
					received = adapter.Z(readBuffer);
				}
				else
				{
					received = adapter.Z(readHelper);
					string data;
					if (stripAll)
					{
						data = outboundStripper.VC(readHelper);
					}
					else
					{
						int start = outboundStripper.WC(readHelper);
						data = readHelper.ToString(start, readHelper.Length - start);
					}
					readBuffer.Append(data);
					readHelper.Length = 0;
				}

				lastActivity = Environment.TickCount;
				lastRead = null;
				if (readExpentitePos < 0)
				{
					readExpentitePos = -2;
				}
				return received;
			}

			if (received == 0)
				return 0;

			open = false;
			return -1;
		}

		/// <summary>
		/// Sets readExpentitePos to the offset where the response ends and exitCodeAdvice to the
		/// length of the delimiter or prompt that follows it. A result of -1 is cached until
		/// ReceiveData resets it to -2, so the buffer is not searched again until new data arrives.
		/// </summary>
		private bool DetectEndOfResponse(UKB questionPrompts)
		{
			if (readExpentitePos >= 0)
				return true;

			if (readExpentitePos == -1)
				return false;

			if (mode == ShellMode.WellKnownShell)
			{
				if (reportExitAs != null)
				{
					int found = -1;
					// Last index at which a full delimiter could start; for example a buffer of 20
					// chars and a 14-char delimiter give 7 start positions (0..6).
					int end = readBuffer.Length + 1 - reportExitAs.Length;
					int skipped = 0;
					for (int i = 0; i < end; i++)
					{
						if (readBuffer[i] != reportExitAs[0])
							continue;

						found = i;
						skipped = 0;
						for (int j = 1; j < reportExitAs.Length; j++)
						{
							char c = readBuffer[i + j];
							// DOS-like consoles may wrap the prompt, so line breaks inside the
							// delimiter are skipped and counted in 'skipped', which also enlarges
							// exitCodeAdvice.
							if (isDosLike && (c == '\r' || c == '\n'))
							{
								skipped++;
								continue;
							}

							if (c != reportExitAs[j - skipped])
							{
								found = -1;
								break;
							}
						}

						if (found >= 0)
						{
							// With echoing shells the command line itself contains the delimiter
							// followed by "$status" or "$?"; that echoed copy must not end the
							// response, so matching continues past it.
							if (!epochDetection || isDosLike || skipped != 0)
								break;

							// skip the echoed delimiter
							int next = found + reportExitAs.Length;
							if (next < readBuffer.Length && readBuffer[next] != '$')
								break;

							found = -1;
						}
					}

					if (found >= 0)
					{
						if (isDosLike)
						{
							readExpentitePos = found;
							exitCodeAdvice = reportExitAs.Length + skipped;
							delimiterMatched = true;
							return true;
						}

						StringBuilder code = new StringBuilder();
						// The exit code is the text after the delimiter up to '\n'; until that
						// newline arrives the delimiter is not treated as found, so a partly
						// received code is never parsed.
						for (int i = found + reportExitAs.Length; i < readBuffer.Length; i++)
						{
							char c = readBuffer[i];
							if (c != '\n')
							{
								code.Append(c);
								continue;
							}

							readExpentitePos = found;
							exitCodeAdvice = i + 1 - found;
							delimiterMatched = true;
							if (code.Length > 0)
							{
								exitCode = GetIntValue(code.ToString());
							}
							return true;
						}
					}
				}

				if (questionPrompts == null)
				{
					readExpentitePos = -1;
					return false;
				}
			}

			// Only the last ReadBufferSize (1024) characters are searched for a prompt; the tail
			// is rebuilt when the buffer shrinks or new data invalidated it.
			if (lastRead == null || lastRead.Length > readBuffer.Length)
			{
				int length = readBuffer.Length;
				lastRead = readBuffer.ToString(Math.Max(length - ReadBufferSize, 0), Math.Min(length, ReadBufferSize));
			}

			if (mode == ShellMode.Prompt && prompt != null)
			{
				Match match = FindLastMatch(prompt, lastRead);
				if (match != null)
				{
					exitCodeAdvice = GetPromptLength(lastRead, match.Index);
					readExpentitePos = readBuffer.Length - exitCodeAdvice;
					lastMatchedPrompt = readBuffer.ToString(readExpentitePos, exitCodeAdvice);
					delimiterMatched = true;
					return true;
				}
			}

			// Line breaks are removed so question prompts can match text that the terminal
			// wrapped.
			lastRead = lastRead.Replace("\r", "");
			lastRead = lastRead.Replace("\n", "");
			if (questionPrompts != null && questionPrompts.D(lastRead))
			{
				// A question prompt ends the response without consuming anything, and
				// delimiterMatched is cleared so the next read continues the same output.
				readExpentitePos = readBuffer.Length;
				exitCodeAdvice = 0;
				delimiterMatched = false;
				return true;
			}

			readExpentitePos = -1;
			return false;
		}

		/// <summary>
		/// Returns the rightmost non-empty match by restarting one character after each hit; an
		/// empty match stops the search so the loop cannot spin.
		/// </summary>
		private Match FindLastMatch(Regex regex, string input)
		{
			if (input.Length == 0)
				return null;

			Match last = null;
			Match match = regex.Match(input);
			while (match.Success && match.Length > 0)
			{
				last = match;
				match = regex.Match(input, match.Index + 1);
			}
			return last;
		}

		/// <summary>
		/// Returns the length of the prompt at the end of text. When a CR precedes it and the same
		/// prompt text appears earlier with only whitespace in between, the prompt was redrawn, and
		/// the length covers both copies so neither reaches the caller.
		/// </summary>
		private int GetPromptLength(string text, int index)
		{
			int length = text.Length - index;
			if (index > length && text[index - 1] == '\r')
			{
				// the prompt may have been redrawn on the same line
				string promptText = text.Substring(index);
				int previous = text.LastIndexOf(promptText, index - 1);
				if (previous >= 0)
				{
					int start = previous + length;
					string between = text.Substring(start, index - 1 - start);
					if (between.Trim().Length == 0)
					{
						return text.Length - previous;
					}
				}
			}
			return length;
		}

		/// <summary>
		/// Returns -1 at the end of a delimited response, and -3 when the buffer may still be the
		/// start of the delimiter and the caller must wait. The delimiter check assumes
		/// reportExitAs is set, which DetectKnownShell does.
		/// </summary>
		private int ReadCharCore(bool checkDelimiter)
		{
			if (readExpentitePos == 0)
			{
				if (delimiterMatched)
					return -1;

				readExpentitePos = -2;
			}

			if (checkDelimiter)
			{
				// wait while the buffer may hold the start of the delimiter
				bool partial = true;
				for (int i = 0; i < readBuffer.Length; i++)
				{
					if (i >= reportExitAs.Length)
						return -3;

					if (readBuffer[i] != reportExitAs[i])
					{
						partial = false;
						break;
					}
				}

				if (partial)
					return -3;
			}

			char c = readBuffer[0];
			readBuffer.Remove(0, 1);
			if (readExpentitePos > 0)
			{
				readExpentitePos--;
			}
			return c;
		}

		/// <summary>
		/// Removes length chars from the front and shifts the end position by the same amount. If
		/// the end lies inside the requested span and came from a delimiter, the buffer is out of
		/// sync and an exception is thrown.
		/// </summary>
		private string TakeData(int length)
		{
			if (readExpentitePos >= 0 && readExpentitePos < length)
			{
				if (delimiterMatched)
				{
					throw new TerminalException(TerminalExceptionStatus.ProcessingError, "Unable to process response.");
				}
				readExpentitePos = -2;
			}

			string data = readBuffer.ToString(0, length);
			readBuffer.Remove(0, length);
			if (readExpentitePos > 0)
			{
				readExpentitePos -= length;
			}
			return data;
		}

		private void SkipResponse()
		{
			if (readExpentitePos != 0)
			{
				throw new TerminalException(TerminalExceptionStatus.ProcessingError, "Unable to process response.");
			}

			readBuffer.Remove(0, exitCodeAdvice);
			readExpentitePos = -2;
		}

		/// <summary>
		/// Reads a single character of the response.
		/// </summary>
		/// <returns>The character read or <see cref="EndOfResponse"/>.</returns>
		public char ReadChar()
		{
			BeginOperation();
			try
			{
				lastActivity = Environment.TickCount;
				while (true)
				{
					// A character read ahead after a lone CR is returned before any new data.
					if (charEolnChar != EndOfResponse && charEolnChar != '\r')
					{
						char pending = charEolnChar;
						charEolnChar = EndOfResponse;
						return pending;
					}

					int received = ReceiveData(true);
					if (received < 0 && readBuffer.Length == 0)
						return EndOfResponse;

					if (received > 0)
					{
						lastActivity = Environment.TickCount;
					}

					DetectEndOfResponse(null);
					if (readBuffer.Length > 0)
					{
						int c;
						if (mode != ShellMode.Prompt)
						{
							// Partial-delimiter waiting only lasts until TimeoutLimit (500 ms)
							// passes without data, so ordinary output that merely begins like the
							// delimiter is not held back forever.
							c = ReadCharCore(Environment.TickCount - lastActivity <= TimeoutLimit);
							if (c == -3)
							{
								Thread.Sleep(1);
								continue;
							}
						}
						else
						{
							c = ReadCharCore(false);
							// In prompt mode, a short pause after a newline with almost nothing
							// buffered gives the prompt time to arrive.
							if (c == '\n' && readBuffer.Length < 32 && readExpentitePos < 0)
							{
								Thread.Sleep(ProcessingDelay);
							}
						}

						// A CR is held back until the next character: CR LF becomes '\n', CR at
						// the end of response becomes '\n', and a CR before anything else is
						// returned as-is while that character is kept for the next call.
						if (c == '\r')
						{
							charEolnChar = '\r';
							continue;
						}

						if (charEolnChar == '\r')
						{
							if (c == -1)
							{
								charEolnChar = EndOfResponse;
								c = '\n';
							}
							else if (c == '\n')
							{
								charEolnChar = EndOfResponse;
							}
							else
							{
								charEolnChar = (char)c;
								c = '\r';
							}
						}

						return (char)c;
					}

					if (received == 0 && timeoutOut > 0 && Environment.TickCount - lastActivity > timeoutOut)
					{
						throw new TerminalException(TerminalExceptionStatus.Timeout, "Response reading timed out.");
					}

					Thread.Sleep(0);
				}
			}
			finally
			{
				EndOperation();
			}
		}

		private string ReadResponse(bool lineMode, params string[] questionPrompts)
		{
			string response = ReadRaw(lineMode, false, true, false, questionPrompts);
			return NormalizeResponse(response, lineMode);
		}

		private string ReadResponse(bool lineMode, bool exclusive, params string[] questionPrompts)
		{
			string response = ReadRaw(lineMode, exclusive, true, false, questionPrompts);
			return NormalizeResponse(response, lineMode);
		}

		private string ReadResponse(bool lineMode, bool exclusive, bool strip, params string[] questionPrompts)
		{
			string response = ReadRaw(lineMode, exclusive, strip, false, questionPrompts);
			return NormalizeResponse(response, lineMode);
		}

		private string ReadResponse(bool lineMode, bool exclusive, bool strip, bool skipDetection, params string[] questionPrompts)
		{
			string response = ReadRaw(lineMode, exclusive, strip, skipDetection, questionPrompts);
			return NormalizeResponse(response, lineMode);
		}

		/// <summary>
		/// Core read loop. Returns null when the previous response was already fully consumed (end
		/// position 0) or the connection died with nothing buffered; in line mode it returns one
		/// line at a time, ending at '\n' or at the detected end of response.
		/// </summary>
		private string ReadRaw(bool lineMode, bool exclusive, bool strip, bool skipDetection, params string[] questionPrompts)
		{
			if (mode == ShellMode.Prompt && defaultPrompt == null && (questionPrompts == null || questionPrompts.Length == 0) && !skipDetection)
			{
				throw new InvalidOperationException("Cannot perform operation, please specify the Prompt property first.");
			}

			if (exclusive)
			{
				BeginOperation();
			}

			try
			{
				if (readExpentitePos == 0)
					return null;

				UKB prompts = UKB.C(options, questionPrompts);
				lastActivity = Environment.TickCount;
				int position = 0;
				while (true)
				{
					int received = ReceiveData(strip);
					if (received < 0 && readBuffer.Length == 0)
						return null;

					bool detected = !skipDetection && DetectEndOfResponse(prompts);
					if (detected)
					{
						// make sure no more data is coming
						int wait = delimiterMatched ? InitCommandTimeout : RemoteCommandTimeout;
						if (adapter.R(wait * 1000) > 0)
						{
							readExpentitePos = -2;
							continue;
						}
					}

					if (!lineMode)
					{
						if (detected)
							return TakeData(readExpentitePos);
					}
					else
					{
						// The end of response lies before the current scan position, so the text
						// before it is returned as the final line; position 0 means only the
						// delimiter remains.
						if (detected && readExpentitePos < position)
						{
							if (readExpentitePos == 0)
								return null;

							return TakeData(readExpentitePos);
						}

						for (; position < readBuffer.Length; position++)
						{
							if (position == readExpentitePos)
							{
								if (position == 0)
									return null;

								return TakeData(position);
							}

							if (readBuffer[position] == '\n')
								return TakeData(position + 1);
						}

						// A question prompt has no trailing newline, so the partial line up to the
						// end of the buffer is returned as-is.
						if (detected && !delimiterMatched && readExpentitePos == readBuffer.Length)
							return TakeData(readExpentitePos);
					}

					// The connection closed; whatever is left in the buffer is handed out as the
					// last chunk.
					if (received < 0)
						return TakeData(readBuffer.Length);

					if (received == 0)
					{
						if (timeoutOut > 0 && Environment.TickCount - lastActivity > timeoutOut)
						{
							throw new TerminalException(TerminalExceptionStatus.Timeout, "Response reading timed out.");
						}
						Thread.Sleep(0);
					}
				}
			}
			finally
			{
				if (exclusive)
				{
					EndOperation();
				}
			}
		}

		/// <summary>
		/// Reads the whole response.
		/// </summary>
		/// <param name="questionPrompt">Additional prompts that end the response.</param>
		/// <returns>The response or null.</returns>
		public string ReadAll(params string[] questionPrompt)
		{
			return ReadResponse(false, true, questionPrompt);
		}

		/// <summary>
		/// Reads a line of the response.
		/// </summary>
		/// <param name="questionPrompt">Additional prompts that end the response.</param>
		/// <returns>The line or null.</returns>
		public string ReadLine(params string[] questionPrompt)
		{
			return ReadResponse(true, true, questionPrompt);
		}

		/// <summary>
		/// Reads the whole response.
		/// </summary>
		/// <returns>The response or null.</returns>
		public string ReadAll()
		{
			return ReadResponse(false, true, null);
		}

		/// <summary>
		/// Reads a line of the response.
		/// </summary>
		/// <returns>The line or null.</returns>
		public string ReadLine()
		{
			return ReadResponse(true, true, null);
		}

		/// <summary>
		/// Sends a break signal.
		/// </summary>
		/// <param name="breakLength">Length of the break.</param>
		public void SendBreak(int breakLength)
		{
			adapter.DB(breakLength);
		}

		private string NormalizeResponse(string response, bool lineMode)
		{
			if (response == null)
				return null;

			response = response.Replace("\r\n", "\n");
			if (lineMode)
			{
				// Assumes response is non-empty; ReadRaw returns null rather than an empty string
				// in the cases above.
				if (response[response.Length - 1] == '\n')
				{
					response = response.Substring(0, response.Length - 1);
				}
			}
			else
			{
				response = response.TrimEnd('\r');
			}
			return response;
		}
	}
}
