using System;
using System.Text;
using System.IO;


namespace Rebex.TerminalEmulation
{
	internal class TerminalEmulator
	{
		private const int TIMEOUT_MS = 1000;
		private const int FLUSH_DELAY = 40;
		private const int MAX_SIZE_PER_BLOCK = 8192;

		private readonly TerminalContext context;
		private readonly Shell binder;

		// VT protocol state data
		private readonly StateTableAnalyzer VTContextAnalyzer;
		private readonly KeyboardEventProcessor VTKeyboardEvent;
		private readonly StringBuilder VTData;

		private MessageContextProcessingData processingMode;
		private TerminalOptions opt;
		private TextWriter writer;

		private int lastFlushTick;
		private bool flushTimerExpired;
		private bool dontSendDelay = true;

		// these data are used for log data only
		// these fields are only valid, if any event handler is registered
		// (MustDumpDataReceivedData = true)

		private readonly StringBuilder DiagOutputBuffer;
		private readonly StringBuilder DiagInputBuffer;
		private StringBuilder DiagDataQueue;

		// mouse report state
		private KeyModifiers mSent;
		private readonly byte[] CSIMM = new byte[6];
		private int mOldColumn = -1;
		private int mOldRow = -1;

		internal TerminalEmulator(Shell binder)
		{
			this.binder = binder;
			context = new TerminalContext();

			VTData = new StringBuilder();

			DiagOutputBuffer = new StringBuilder();
			DiagInputBuffer = new StringBuilder();

			VTContextAnalyzer = new TerminalProcessor(this, binder);
			VTKeyboardEvent = new KeyboardProcessor();

			processingMode = MessageContextProcessingData.Auto;

			// we set the defaults here
			Options = new TerminalOptions();
		}

		// initialize emulator options here
		public TerminalOptions Options
		{
			get { return opt; }
			set {
				opt = value;

				// let other modules know about the change

				VTContextAnalyzer.TerminalOptions = value;
				VTKeyboardEvent.TerminalOptions = value;
				context.SetOptions(value);
			}
		}

		public bool DontSendDelay
		{
			get { return dontSendDelay; }
			set { dontSendDelay = value; }
		}

		// set the buffer to be filled up with the sent text messages
		public void SetDataDump(StringBuilder dump)
		{
			DiagDataQueue = dump;
		}

		public TextWriter Writer
		{
			get { return writer; }

			set {

				if (writer == value) return;

				writer = value;
				// A new writer starts a fresh delay interval, so no idle marker covers time spent
				// before it was attached.
				flushTimerExpired = true;

				if (writer != null)
					writer.Write(VTContextAnalyzer.ClearEcho);
			}
		}

		public void Attach(ShellChannel channel)
		{
			context.Attach(channel);
			if (writer != null)
				writer.Flush();
		}

		// data are delivered here

		public event DataReceivedEventHandler DataReceived;

		public void SendSize()
		{
			context.NotifySizeChanged(binder.TermWidth, binder.TermHeight);

			if (writer != null)
				writer.Write("{0}{1}{2}", WindowAction.Begin, ((TerminalProcessor)VTContextAnalyzer).Encoding, WindowAction.End);
		}

		public int Wait(int timeout)
		{
			// The timeout is given in seconds; zero or negative becomes a 1 ms poll.
			if (timeout > 0)
				timeout *= 1000;
			else
				timeout = 1;

			return context.Wait(timeout);
		}

		private MessageContextProcessingData ContextProcessingData(int size)
		{
			if (TerminalProcessingModeSupport.IsSupported)
			{
				if (processingMode != MessageContextProcessingData.Auto)
					return processingMode;
				else
				{
					// if no mode is specified manually,
					// let the amount of data choose it
					switch (size)
					{
							// zero or one byte (nothing or only echo return)
						case 0:
						case 1:
							return MessageContextProcessingData.Single;

							// a short string is processed in the normal mode
						case 2:
						case 3:
						case 4:
							return MessageContextProcessingData.Normal;

							// a longer string is received,
							// we perform parsing as fast as we can.
						default:
							return MessageContextProcessingData.Bulk;
					}
				}
			}
			else
			{
				// Without mode support only large reads, over 1000 chars, use bulk parsing.
				if (size > 1000)
					return MessageContextProcessingData.Bulk;
				else
					return MessageContextProcessingData.Normal;
			}
		}

		private void PerformParsedAction(StringBuilder VTData)
		{

			// Read once so adding or removing a handler mid-loop cannot split a dump.
			bool MustDumpDataReceivedData = this.MustDumpDataReceivedData;

			for (int i = 0; i < VTData.Length; ++i)
			{
				char chNext = VTData[i];
				if (MustDumpDataReceivedData)
					DiagOutputBuffer.Append(chNext);
				VTContextAnalyzer.TransferChar(chNext);
			}
			VTContextAnalyzer.EndOfFeed();	// end of feed-in session

		}

		public void Parse(StringBuilder VTData)
		{

			MessageContextProcessingData DataReceivedMode = ContextProcessingData(VTData.Length);

			binder.SwitchReceivedDataProcessingMode(DataReceivedMode);
			try
			{
				PerformParsedAction(VTData);
			}
			finally
			{
				binder.RevertReceivedDataProcessingMode();
			}
		}

		// read as many data as available (limited by size and time),
		// pass them to the writer (if any) and to the parser

		public bool ReadMessages()
		{
			bool result = false;
			// Both the flush delay and the read time limit are measured against this tick; the
			// subtraction stays correct across TickCount wrap-around.
			int tick = Environment.TickCount;
			int received = 0;
			// A non-positive result means nothing arrived within one second, and the method then
			// returns false without touching the parser.
			int timeoutMilliseconds = context.Wait(TIMEOUT_MS);

			if (timeoutMilliseconds > 0)
			{
				if (writer != null)
				{
					if (flushTimerExpired)
					{
						flushTimerExpired = false;
						lastFlushTick = tick;
					}
					else
					{
						// An idle-delay marker is written to the log only when at least 40 ms
						// passed since the last one, so the log can replay pauses in output.
						int delay = tick - lastFlushTick;
						if (delay >= FLUSH_DELAY)
						{
							if (!VTContextAnalyzer.SuppressInputEcho)
							{

								writer.Write(WindowAction.IdleDelay(delay));

								lastFlushTick = tick;
							}
						}
					}
				}

				if (dontSendDelay)
					binder.ResumeScreenUpdating(0);

				// switch parser to the mode suitable for the amount of data
				bool DumpInput = MustDumpDataReceivedData;

				// The value from Wait picks the parser mode, using the same size thresholds as
				// Parse.
				MessageContextProcessingData DataReceivedMode = ContextProcessingData(timeoutMilliseconds);
				binder.SwitchReceivedDataProcessingMode(DataReceivedMode);
				result = true;

				try
				{
					do
					{
						// if the context encoding differs from the options...
						bool MustSwitchContext = (context.Encoding != Options.Encoding);

						// let the context handle the incoming data
						if (context.NextLine(VTData) > 0)
						{
							if (writer != null)
							{

								// if we are switching context where somebody is reading it
								// we need to notify him

								if (MustSwitchContext)
									if (!VTContextAnalyzer.SuppressInputEcho)
										writer.Write(WindowAction.Code(context.Encoding.CodePage));

								// send data to the registered listener

								writer.Write(VTData.ToString());
								
							}

							// pass datalength received
							received += VTData.Length;

							for (int i = 0; i < VTData.Length; ++i)
							{
								char chNext = VTData[i];
								if (DumpInput)
									DiagOutputBuffer.Append(chNext);
								VTContextAnalyzer.TransferChar(chNext);
							}
							VTContextAnalyzer.EndOfFeed();	// end of feed-in session

							// VTData is reused between reads and must be emptied before the next
							// NextLine call.
							VTData.Length = 0;
						}

						// The loop stops after more than 8192 chars or one second, so a chatty
						// device cannot hold the caller indefinitely.
						if (received > MAX_SIZE_PER_BLOCK)
							break;
						if (Environment.TickCount - tick > TIMEOUT_MS)
							break;
						timeoutMilliseconds = context.Wait(TIMEOUT_MS);
					}
					while (timeoutMilliseconds > 0);
				}
				finally
				{
					// The mode is reverted and pending diagnostics are raised even if parsing
					// throws; the two diagnostic buffers are cleared together so each event pairs
					// output with the input sent meanwhile.
					binder.RevertReceivedDataProcessingMode();
					if (DiagOutputBuffer.Length > 0)
					{
						FireDataReceived();
						DiagOutputBuffer.Length = 0;
						DiagInputBuffer.Length = 0;
					}
				}
			}

			return result;
		}

		private void FireDataReceived()
		{
			if (DataReceived != null)
				DataReceived(this, new DataReceivedEventArgs(DiagOutputBuffer.ToString(), DiagInputBuffer.ToString()));
		}

		public bool MustDumpDataReceivedData
		{
			get
			{
				// Diagnostic buffers fill only while a DataReceived handler is registered.
				return DataReceived != null;
			}
		}

		public void TextMessageSent(string fallback)
		{

			if (DiagDataQueue != null)
				DiagDataQueue.Append(fallback);

			if (DataReceived != null)
				DiagInputBuffer.Append(fallback);
		}

		//
		// Getting the VT Keyboard status
		//

		public VTKeyboardStatus KeyboardStatus
		{
			get { return VTContextAnalyzer.KeyboardStatus; }
		}

		// keyboard message
		public void Input(ConsoleKeyInfo info)
		{
			string byKeyboard = VTKeyboardEvent.Translate(info);
			Input(byKeyboard, true);
		}

		public void Input(string fallback)
		{
			string byKeyboard = VTKeyboardEvent.Translate(fallback);
			Input(byKeyboard, true);
		}

		public void Input(string fallback, bool echo)
		{
			// Empty input is neither echoed nor sent.
			if ((fallback == null) || (fallback.Length == 0))
				return;

			if (echo)
			{
				if (this.Options.LocalEcho)
				{
					// Local echo is parsed as single-character data, then the text is still sent
					// to the device.
					binder.SwitchReceivedDataProcessingMode(MessageContextProcessingData.Single);
					try
					{
						// echo the text locally
						PerformParsedAction(new StringBuilder(fallback));
					}
					finally
					{
						binder.RevertReceivedDataProcessingMode();
					}
				}
			}

			context.Send(fallback);
		}

		public void MouseButtonPressed(int col, int row, KeyModifiers mod, PressKind PressOrRelease, bool control, bool alt, bool shift)
		{
			// if mouse reporting is turned off, just return
			if ((mod & KeyModifiers.MouseControl) == 0 || VTContextAnalyzer.KeyboardStatus == VTKeyboardStatus.DISABLED || VTContextAnalyzer.KeyboardStatus == VTKeyboardStatus.APPLICATION_PRIVATE)
				return;

			// movements are sent only if the client asks for them
			if ((PressOrRelease & PressKind.PositionOnly) > 0)
			{
		
				bool ReportBypassEnabled = (VTContextAnalyzer.KeyboardStatus & (VTKeyboardStatus.VIEW_SELECTED | VTKeyboardStatus.APPLICATION_SELECTED_MOUSE_TRACK)) != 0;
				if (!ReportBypassEnabled)
					return;

				// Movement within the same cell is dropped, so only cell changes produce reports.
				if (mOldColumn == col && mOldRow == row)
					return;
				mOldColumn = col;
				mOldRow = row;
			}

			// Report coordinates are 1-based and offset by 32, so column 0 becomes 33; clamping to
			// 255 keeps each coordinate in one byte, and positions past 222 all report as 255.
			col = Math.Min(255, col + 33);
			row = Math.Min(255, row + 33);

			// first three bytes are constant, ESC, '[' and 'M'
			CSIMM[0] = 27;
			CSIMM[1] = (byte)'[';
			CSIMM[2] = (byte)'M';

			CSIMM[4] = (byte)col;
			CSIMM[5] = (byte)row;

			// prepare the modifiers if desired
			int mods = 32;

			if (control)
				mods |= 16;

			if (alt)
				mods |= 8;

			if (shift)
				mods |= 4;

			// ... start with movement flag
			if (PressOrRelease == PressKind.PositionOnly)
				mods += 32;


			if (PressOrRelease == PressKind.Release)
			{

				// A release carries button code 3 whatever the button, so the receiver cannot tell
				// which one was let go; mSent is cleared for the released buttons so their next
				// press is reported again.
				CSIMM[3] = (byte)(mods | 3);
				context.Send(CSIMM);

				mSent &= ~mod;
				// Resetting the last position makes the next movement report go out even if the
				// pointer is back at the same cell.
				mOldColumn = mOldRow = -1;
				return;
			}


			// now check all conditions and send them
			if (IsMouseButtonPressConditionFulfilled(PressOrRelease, mod, KeyModifiers.MouseLeft))
			{
				CSIMM[3] = (byte)mods;
				context.Send(CSIMM);
			}
			else if (IsMouseButtonPressConditionFulfilled(PressOrRelease, mod, KeyModifiers.MouseMiddle))
			{
				CSIMM[3] = (byte)(mods | 1);
				context.Send(CSIMM);
			}
			else if (IsMouseButtonPressConditionFulfilled(PressOrRelease, mod, KeyModifiers.MouseRight))
			{
				CSIMM[3] = (byte)(mods | 2);
				context.Send(CSIMM);

			}

			// always remember sent modifiers
			mSent |= mod;

		}

		/// <summary>
		/// A press is sent only once until its release, so held buttons do not repeat; movement
		/// reports skip that check and follow any held button.
		/// </summary>
		private bool IsMouseButtonPressConditionFulfilled(PressKind kind, KeyModifiers mod, KeyModifiers mouseButton)
		{
			if (kind == PressKind.PositionOnly)
				return (mod & mouseButton) > 0;
			else
				return (mod & mouseButton) > 0 && (mSent & mouseButton) == 0;
		}
	}
}
