using System;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using System.Threading;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Represents the screen buffer of a terminal.
	/// </summary>
	internal class CLB: BLB
	{
		// screen buffer lock
		private readonly Object sync = new Object ();
		private QLB lockState;

		// number of lines scrolled while the buffer is locked
		private int scrolledLines;

		// copy of the screen taken when the buffer was locked
		private TerminalCell[] shadowBuffer;

		// cursor state remembered when the buffer was locked
		private Point oldCursorPos;
		private bool shadowCursorShown;

		// number of history lines when the buffer was locked
		private int historyState;

		private TerminalOptions options;

		// cell buffer
		private int width;
		private int height;

		// scroll area limits
		private int scrollTop;
		private int scrollBottom;

		// number of historic lines displayed instead of real lines
		private int historyDelta;

		// primary and alternate screen
		private TerminalCell[] cells;
		private TerminalCell[] alternateCells;

		// currently active screen
		private RLB activeBuffer;

		// history lines (index 0 is the newest one)
		private readonly ArrayList historyBuffer;

		// maximal count of lines stored in history
		private int maxHistoryLines;

		// a prototype of a blank line
		private TerminalCell[] blankLine;

		// cursor position
		private Point cursorPos;
		private bool isCursorShown;

		// selection
		private TextSelectionMode selectionMode = (TextSelectionMode) (-1);
		private Point selectionBegin;
		private Point selectionEnd;

		// value indicating whether rendering has been stopped
		private bool isStopRendering;

		// tab stops in ascending order
		private List<int> tabStops;

		// colors supporting code
		private int foreColorIndex;
		private int backColorIndex;
		private Color ?cachedColor;
		private int schemeVersion;
		private int paletteHashCode;

		// character attributes
		private ConsoleUnderline charUnderline;
		private OLB charWeight;
		private PLB charFlash;
		private bool charItalic;

		private TerminalPalette palette;

		// cached brushes of the palette colors
		private ZKB[] cachedBrushes = new ZKB [16];

		// cached clipping boundaries
		private Rectangle[] cachedRectangles = new Rectangle [4];

		/// <summary>
		/// Initializes a new instance of the <see cref="CLB"/> class as a character-cell terminal with the ANSI color palette.
		/// </summary>
		/// <param name="w">The number of terminal character cells in one row.</param>
		/// <param name="h">The number of terminal character cells in one column.</param>
		public CLB (int w, int h)
		{
			// restore defaults
			this.cursorPos = new Point (0, 0);

			// The cursor starts at 0,0 with foreground 7 and background 0.
			foreColorIndex = 7;
			palette = TerminalPalette.Ansi;
			UpdateCachedColors ();

			tabStops = new List<int> ();
			this.cells = new TerminalCell [0];
			this.alternateCells = new TerminalCell [0];
			this.shadowBuffer = new TerminalCell [0];

			// A negative lock state means unlocked. Every lock check compares against this value.
			this.lockState = (QLB) (-1);

			// assumed initial state of the terminal
			ReallocateBuffers (w, h);
			// Until the history list exists, the resize above only fills the buffers. The old size
			// is zero, so nothing is pushed to history.
			this.historyBuffer = new ArrayList ();
			this.isCursorShown = true;
			this.maxHistoryLines = 256;
			FillScreenArea (0, 0, width, height);
		}

		private void ClearCachedBrushes ()
		{
			for (int i = 0; i < this.cachedBrushes.Length; i++) {
				ZKB brush = this.cachedBrushes[i];
				if (brush != null) {
					brush.Dispose ();
					this.cachedBrushes[i] = null;
				}
			}
		}

		public void StopRendering ()
		{
			if (this.isStopRendering)
				return;

			ClearCachedBrushes ();

			this.isStopRendering = true;
		}

		public void SetOptions (TerminalOptions value)
		{
			this.options = value;

			UpdateCachedColors ();
		}

		/// <summary>
		/// Generates a blank line with the current foreground and background colors.
		/// </summary>
		/// <param name="lineSize">The number of elements in the array to allocate.</param>
		/// <returns>A newly-constructed blank line.</returns>
		private TerminalCell[] GenerateBlankLine (int lineSize)
		{
			TerminalCell space = new TerminalCell ();
			space.Character = ' ';
			space.BackColor = backColorIndex;
			space.ForeColor = foreColorIndex;
			space.Italic = false;
			space.Underline = ConsoleUnderline.None;
			space.Bold = false;
			space.Blink = false;

			TerminalCell[] line = new TerminalCell[lineSize];
			for (int i = 0; i < lineSize; i++)
				line[i] = space;

			return line;
		}

		/// <summary>
		/// Requests the specified action.
		/// </summary>
		/// <param name="action">The action that the terminal requested.</param>
		protected virtual void OnRequestAction (RequestedAction action)
		{
			OnRequestAction (new ActionRequestEventArgs (action));
		}

		/// <summary>
		/// Requests the specified action.
		/// </summary>
		/// <param name="e">A <see cref="ActionRequestEventArgs"/> that contain the event data.</param>
		/// <remarks>
		/// Derived classes can override this method to handle the requested action.
		/// </remarks>
		protected virtual void OnRequestAction (ActionRequestEventArgs e)
		{
		}

		/// <summary>
		/// Requests a new size of the terminal.
		/// </summary>
		/// <param name="width">The number of terminal character cells in one row.</param>
		/// <param name="height">The number of terminal character cells in one column.</param>
		protected virtual void OnResizeScreen (int width, int height)
		{
			OnRequestAction (new ActionRequestEventArgs (RequestedAction.ResizeScreen, null, width, height));
		}

		/// <summary>
		/// Requests the specified action.
		/// </summary>
		/// <param name="action">The action to request</param>
		public void RequestScreenAction (RequestedAction action)
		{
			OnRequestAction (action);
		}

		/// <summary>
		/// Requests the specified action.
		/// </summary>
		/// <param name="action">The action to request.</param>
		public void RequestScreenAction (ActionRequestEventArgs action)
		{
			OnRequestAction (action);
		}

		/// <summary>
		/// Requests a new size of the terminal.
		/// </summary>
		/// <param name="width">The number of terminal character cells in one row.</param>
		/// <param name="height">The number of terminal character cells in one column.</param>
		/// <remarks>
		/// The buffer must be locked. It is unlocked while the request is processed
		/// and locked again in the same state afterwards.
		/// </remarks>
		public void RequestResizeScreen (int width, int height)
		{
			bool isMyLock = false;
			object cSync = null;
			QLB lockBackup;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				// This call requires a locked buffer.
				if (this.lockState < 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is not locked.");
				lockBackup = this.lockState;

				// Monitor is reentrant, so UnlockBuffer can take the same lock again. The resize
				// request itself runs without the lock held.
				UnlockBuffer (); // unlock buffers so that the size can be changed
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }

			try {
				// Requested sizes are clamped to 8..1024 columns and 6..1024 rows.
				width = Math.Min (Math.Max (width, 8), 1024);
				height = Math.Min (Math.Max (height, 6), 1024);
				OnResizeScreen (width, height);
			}
			finally { LockBuffer (lockBackup); }
		}

		/// <summary>
		/// Sets a new size of the terminal.
		/// </summary>
		/// <param name="width">The number of terminal character cells in one row.</param>
		/// <param name="height">The number of terminal character cells in one column.</param>
		/// <remarks>
		/// This method changes the size of the terminal buffers immediatelly.
		/// </remarks>
		public void SetSize (int width, int height)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				// The size can only be changed while the buffer is unlocked.
				if (this.lockState >= 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is locked.");

				ClearSelection ();

				ReallocateBuffers (width, height);
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Reallocates the line buffers, which are size dependent.
		/// </summary>
		private void ReallocateBuffers (int width, int height)
		{
			this.scrollTop = 0;
			this.scrollBottom = height;

			// Every size-dependent buffer is rebuilt together. The shadow copy is not preserved,
			// so a resize must not happen while the buffer is locked.
			TerminalCell[] newCells = new TerminalCell [width * height];
			TerminalCell[] newAlternateCells = new TerminalCell [width * height];
			this.shadowBuffer = new TerminalCell [width * height];
			this.blankLine = GenerateBlankLine (width);

			int copyWidth = Math.Min (width, this.width);
			int copyHeight = Math.Min (height, this.height);

			// find the last line containing any data
			int actualHeight = 0;
			for (int i = this.cells.Length - 1; i >= 0; i--) {
				if (this.cells[i].Character != ' ' ||
					this.cells[i].BackColor != 0)
				{
					// This is the row index of the last cell that holds a character or a non-zero
					// background. It stays 0 when the screen is blank.
					actualHeight = i / this.width;
					break;
				}
			}
			// This is the number of top rows that no longer fit. For example, with 24 old rows, 20
			// new rows and data up to row 22: 22 - 20 + 1 = 3 rows go to history, and copying
			// starts at old row 3.
			int heightReducation = Math.Max (actualHeight - copyHeight + 1, 0);

			// move the lines that no longer fit on the screen to the history
			if (copyHeight < this.height)
				for (int i = 0; i < heightReducation; i++)
					this.historyBuffer.Insert (0, GetLine (i));

			// source index and data
			int sourceIndex = 0;
			int historyLine = heightReducation;
			// iterate over all lines
			for (int y = 0; y < copyHeight; y++) {
				// copy data to actual row
				Array.Copy (this.cells, historyLine * this.width,
					newCells, sourceIndex, copyWidth);
				Array.Copy (this.alternateCells, historyLine * this.width,
					newAlternateCells, sourceIndex, copyWidth);
				// correct area over original bounds to be empty
				if (width > copyWidth) {
					Array.Copy (this.blankLine, 0, newCells, sourceIndex + copyWidth, width - copyWidth);
					Array.Copy (this.blankLine, 0, newAlternateCells, sourceIndex + copyWidth, width - copyWidth);
				}
				sourceIndex += width;
				historyLine++;
			}

			// clear existing remaining lines
			if (height > copyHeight) {
				historyLine = copyHeight;
				for (; historyLine < height; historyLine++) {
					Array.Copy (this.blankLine, 0, newCells, sourceIndex, width);
					Array.Copy (this.blankLine, 0, newAlternateCells, sourceIndex, width);
					sourceIndex += width;

					if (this.activeBuffer == RLB.B) {
						// While screen B is active, each added row also adds an empty history
						// entry. This keeps the history count in step with the screen lines that
						// switching back removes with RemoveRange(0, height).
						this.historyBuffer.Insert (0, new TerminalCell[0]);
					}
				}
			}

			// update tab stops
			UpdateBufferWidth (width);

			// update cursor
			this.cursorPos.X = Math.Min (this.cursorPos.X, width - 1);
			this.cursorPos.Y = Math.Min (this.cursorPos.Y, height - 1);

			// update live data
			this.cells = newCells;
			this.alternateCells = newAlternateCells;
			this.width = width;
			this.height = height;
		}

		/// <summary>
		/// Updates the tab stops for a new width of the terminal.
		/// </summary>
		/// <param name="surfaceWidth">The new width of the terminal.</param>
		private void UpdateBufferWidth (int surfaceWidth)
		{
			// widening
			if (surfaceWidth > this.width) {
				// add default tab stops every 8 columns
				for (int untrackedLinePart = (this.width | 7) + 1; untrackedLinePart < surfaceWidth; untrackedLinePart += 8)
					this.tabStops.Add (untrackedLinePart);
				return;
			}

			// shortening
			if (surfaceWidth < this.width) {
				if (this.tabStops.Count > 0) {
					// A negative result is the complement of the insert point. Either way, index
					// becomes the first stop at or beyond the new width, and all stops from there
					// on are removed.
					int index = this.tabStops.BinarySearch (surfaceWidth);
					if (index < 0)
						index = ~index;

					// When no stop lies below the new width, the whole list is cleared at once.
					if (index == 0) {
						this.tabStops.Clear ();
						return;
					}

					// remove all tab stops beyond the new width
					for (int i = this.tabStops.Count - 1; i >= index; i--)
						this.tabStops.RemoveAt (i);
				}
			}
		}

		/// <summary>
		/// Gets the first tab stop after the cursor.
		/// </summary>
		/// <returns>The column of the next tab stop or the width of the terminal if there is none.</returns>
		private int GetNextTabStop ()
		{
			// A cursor at or past the right edge, for example waiting to wrap, or an empty list
			// both mean no further stop.
			if (this.cursorPos.X >= this.width || this.tabStops.Count == 0)
				return (this.width);

			// After this adjustment, index points at the last stop at or before the cursor, or is
			// -1. For stops [8, 16]: X = 3 gives 8, X = 8 gives 16, X = 10 gives 16, X = 16 gives
			// the width.
			int index = this.tabStops.BinarySearch (this.cursorPos.X);
			if (index < 0)
				index = ~index - 1;

			if (index + 1 < this.tabStops.Count)
				return (this.tabStops[index + 1]);

			return (this.width);
		}

		/// <summary>
		/// Gets or sets the palette used to render terminal colors.
		/// </summary>
		public TerminalPalette Palette
		{
			get { return this.palette; }
			set {
				if (value == null)
					throw new ArgumentNullException ("value");
				if (this.palette == value)
					return;

				this.palette = value;
				UpdateCachedColors ();
			}
		}

		/// <summary>
		/// Resets the cached brushes and colors.
		/// </summary>
		private void UpdateCachedColors ()
		{
			this.paletteHashCode = this.palette.O;

			ClearCachedBrushes ();

			this.cachedBrushes[0] = new ZKB (this.palette.GetColor (0));
			if (this.options != null)
				this.schemeVersion = this.options.SchemeVersion;

			this.cachedColor = null;
		}

		/// <summary>
		/// The current foreground color.
		/// </summary>
		public int ForegroundColor { get { return this.foreColorIndex; } set { this.foreColorIndex = value; } }

		/// <summary>
		/// The current background color.
		/// </summary>
		public int BackgroundColor
		{
			get { return this.backColorIndex; }
			set {
				if (this.backColorIndex == value)
					return;

				this.backColorIndex = value;
				this.cachedColor = null;
			}
		}

		/// <summary>
		/// Gets the current background color converted in respect to the color scheme.
		/// </summary>
		internal Color Color
		{
			get
			{
				if (!this.cachedColor.HasValue) {
					if (this.options == null || this.options.ColorScheme == ColorSchemeType.Standard)
						this.cachedColor = this.palette.GetColor (this.backColorIndex);
					else {
						int resultFore = this.foreColorIndex;
						int resultBack = this.backColorIndex;
						FontStyle style;
						this.options.FB (this.palette, this.charItalic, this.charUnderline,
							this.charWeight == OLB.B, this.charFlash != PLB.A, ref resultFore, ref resultBack, out style);

						this.cachedColor = this.palette.GetColor (resultBack);
					}
				}
				return this.cachedColor.Value;
			}
		}

		/// <summary>
		/// Gets or sets the currently used underline type.
		/// </summary>
		public ConsoleUnderline Underline
		{
			get { return this.charUnderline; }
			set { this.charUnderline = value; }
		}

		/// <summary>
		/// Gets or sets the currently weight type.
		/// </summary>
		public OLB Weight
		{
			get { return this.charWeight; }
			set { this.charWeight = value; }
		}

		/// <summary>
		/// Gets or sets the currently flash type.
		/// </summary>
		public PLB Flash
		{
			get { return this.charFlash; }
			set { this.charFlash = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether print italic.
		/// </summary>
		public bool Italic
		{
			get { return this.charItalic; }
			set { this.charItalic = value; }
		}

		/// <summary>
		/// Gets the first line of the scrolling region.
		/// </summary>
		public int ScrollTop { get { return this.scrollTop; } }

		/// <summary>
		/// Gets the last line of the scrolling region.
		/// </summary>
		public int ScrollBottom { get { return this.scrollBottom - 1; } }

		/// <summary>
		/// Sets the scrolling region
		/// </summary>
		/// <param name="startingLine">The first line of the region</param>
		/// <param name="count">The last line of the region or -1 for the bottom of the screen</param>
		public void SetScrollArea (int startingLine, int count)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (count <= startingLine && count != -1)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Invalid scroll area.");

				if (count >= this.height)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Invalid scroll area.");

				if (startingLine < 0)
					this.scrollTop = 0;
				else
					this.scrollTop = startingLine;

				if (count < 0)
					this.scrollBottom = this.height;
				else
					this.scrollBottom = count + 1;
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Gets the number of historic lines displayed instead of the screen lines.
		/// </summary>
		public int ScrollDelta
		{
			get { return this.historyDelta; }
		}

		/// <summary>
		/// Gets the current amount of the lines of history.
		/// </summary>
		public int HistoryLineCount
		{
			get {
				bool isMyLock = false;
				object cSync = null;
				try {
					Monitor.Enter (cSync = this.sync, ref isMyLock);

					// While screen B is active, the list can hold more than the maximum, because
					// the primary screen rows are stored there as well.
					return (Math.Min (this.historyBuffer.Count, this.maxHistoryLines));
				}
				finally { if (isMyLock) { Monitor.Exit (cSync); } }
			}
		}

		/// <summary>
		/// Gets or sets the maximum amount of the lines of history.
		/// </summary>
		/// <value>
		/// This value is initially set to <b>256</b> lines.
		/// </value>
		/// <remarks>
		/// If there are more lines in the history buffer than the new value,
		/// those lines will be discarded.
		/// </remarks>
		public int MaximumHistoryLineCount
		{
			get { return this.maxHistoryLines; }
			set {
				// The view is moved back to the live screen before the history is truncated, so
				// historyDelta never points past the remaining lines.
				ScrollHistory (0);

				bool isMyLock = false;
				object cSync = null;
				try {
					Monitor.Enter (cSync = this.sync, ref isMyLock);

					if (this.lockState >= 0)
						throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is locked.");
					if (this.maxHistoryLines == value)
						return;

					this.maxHistoryLines = value;
					int limit = this.maxHistoryLines;
					// While screen B is active, the history also holds copies of the primary
					// screen rows, so they are not counted against the limit.
					if (this.activeBuffer == RLB.B)
						limit += this.height;

					// truncate tail of history
					if (this.historyBuffer.Count > limit) {
						ClearSelection ();
						this.historyBuffer.RemoveRange (limit, this.historyBuffer.Count - limit);
					}
				}
				finally { if (isMyLock) { Monitor.Exit (cSync); } }
			}
		}

		/// <summary>
		/// Refreshes the selected region.
		/// </summary>
		/// <param name="begin">The beginning of the selection</param>
		/// <param name="end">The end of the selection</param>
		private void RefreshSelection (Point begin, Point end)
		{
			// check coordinates validity
			if (begin.Y > end.Y || (begin.Y == end.Y && begin.X > end.X))
				return;

			// extend update area of lines and columns (width depends on selection type)
			for (int row = begin.Y; row <= end.Y; row++) {
				int sColumn;
				int eColumn;

				// set start x-index
				if (row == begin.Y || this.selectionMode == TextSelectionMode.Block)
					sColumn = begin.X;
				else
					sColumn = 0;

				// set end x-index
				if (row == end.Y || this.selectionMode == TextSelectionMode.Block)
					eColumn = end.X + 1;
				else
					eColumn = this.width;

				// extend update area to these lines
				UpdateCellsInLocking (sColumn, row + this.historyDelta, eColumn - sColumn, 1);
			}
		}

		/// <summary>
		/// Refreshes the part of a block selection that lies outside of another region.
		/// </summary>
		/// <param name="region">Region to refresh.</param>
		/// <param name="oldRegion">Region that is not refreshed.</param>
		private void RefreshBlockSelection (Rectangle region, Rectangle oldRegion)
		{
			if (oldRegion.IsEmpty || oldRegion.Width == 0 || oldRegion.Height == 0) {
				RefreshSelection (region.Location, region.Location + region.Size);
				return;
			}

			// find all areas, which are in the region but not in the old region
			this.cachedRectangles[0] = new Rectangle (0, -this.maxHistoryLines, this.width, oldRegion.Top + this.maxHistoryLines);
			this.cachedRectangles[1] = new Rectangle (0, oldRegion.Bottom, this.width, this.height - oldRegion.Bottom);
			this.cachedRectangles[2] = new Rectangle (0, oldRegion.Top, oldRegion.Left, oldRegion.Height);
			this.cachedRectangles[3] = new Rectangle (oldRegion.Right, oldRegion.Top, this.width - oldRegion.Right, oldRegion.Height + this.maxHistoryLines);
			for (int i = 0; i < 4; i++) {
				Rectangle clipped = Rectangle.Intersect (this.cachedRectangles[i], region);
				if (clipped.IsEmpty)
					continue;
				if (clipped.Width == 0 || clipped.Height == 0)
					continue;
				RefreshSelection (clipped.Location, clipped.Location + clipped.Size);
			}
		}

		/// <summary>
		/// Updates the selection value according to the change in the historic lines that
		/// could make the selection invalid.
		/// </summary>
		/// <param name="delta">The number of lines added to the history buffer.</param>
		private void UpdateSelectionScroll (int delta)
		{
			// skip the method if no selection exists
			if (this.selectionMode < 0)
				return;

			// Selection rows below -historyBuffer.Count no longer exist. While screen B is active,
			// a bound that was on screen is also kept from moving into history.
			int beginClip = -this.historyBuffer.Count;
			int endClip = beginClip;
			if (this.activeBuffer != RLB.A) {
				// restrict begin to the start of the screen
				if (this.selectionBegin.Y >= 0)
					beginClip = 0;

				// restrict end to the start of the screen
				if (this.selectionEnd.Y >= 0)
					endClip = 0;
			}

			// subtract the value
			this.selectionBegin.Y -= delta;
			this.selectionEnd.Y -= delta;

			// A stream selection clipped at the top starts at column 0 of the first remaining row.
			if (this.selectionBegin.Y < beginClip) {
				this.selectionBegin.Y = beginClip;

				if (this.selectionMode == TextSelectionMode.Stream)
					this.selectionBegin.X = 0;
			}

			if (this.selectionEnd.Y < endClip) {
				this.selectionEnd.Y = endClip;

				if (this.selectionMode == TextSelectionMode.Stream)
					this.selectionEnd.X = 0;
			}

			// remove the selection if it collapsed
			if (this.selectionBegin.Y > this.selectionEnd.Y || (this.selectionBegin.Y == this.selectionEnd.Y && this.selectionBegin.X >= this.selectionEnd.X))
				this.selectionMode = (TextSelectionMode) (-1);
		}

		/// <summary>
		/// Removes the selection.
		/// </summary>
		private void ClearSelection ()
		{
			// check state
			if (this.selectionMode < 0)
				return;

			// The selection repaint is drawn unlocked, so it is not lost in the diff of a locked
			// buffer. The lock is taken again in the same state afterwards.
			QLB backupState = this.lockState;
			if (backupState >= 0)
				UnlockBuffer ();

			this.selectionMode = (TextSelectionMode) (-1);
			RefreshSelection (this.selectionBegin, this.selectionEnd);

			if (backupState >= 0)
				LockBuffer (backupState);
		}

		/// <summary>
		/// Gets the type of the selection on the screen.
		/// </summary>
		public TextSelectionMode SelectionMode { get { return this.selectionMode; } }

		/// <summary>
		/// Converts the selection to a string.
		/// </summary>
		/// <returns>
		/// A character string containing all characters of the actual selection.
		/// </returns>
		public string GetSelectionText ()
		{
			bool isMyLock = false;
			object cSync = null;

			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				// obtain selection existence
				if (this.selectionMode < 0)
					return null;

				StringBuilder buffer = new StringBuilder ();

				// iterate over all lines
				int lineNumber = this.selectionBegin.Y;
				bool lineIsBroken = false;
				for (; lineNumber <= this.selectionEnd.Y && lineNumber < this.height;) {
					// get column to start
					int sX;
					if (lineNumber == this.selectionBegin.Y || this.selectionMode == TextSelectionMode.Block)
						sX = this.selectionBegin.X;
					else
						sX = 0;

					// get column to end
					int eX;
					if (lineNumber == this.selectionEnd.Y || this.selectionMode == TextSelectionMode.Block)
						eX = this.selectionEnd.X;
					else
						eX = this.width - 1;

					// get the line to evaluate
					if (lineNumber < 0) {
						// Row -1 is history[0], the newest history line.
						int historyLineNumber = -lineNumber - 1;
						if (historyLineNumber < this.historyBuffer.Count) {
							TerminalCell[] line = (TerminalCell[]) this.historyBuffer[historyLineNumber];

							// get cells from text
							for (int i = sX; i < line.Length && i <= eX; i++) {
								TerminalCell cell = line[i];
								buffer.Append (cell.Character);
								lineIsBroken = cell.IgnoreEndOfLine;
							}
						}
					}
					else {
						// detect trailing white space
						int lineStart = lineNumber * this.width;
						// Trailing spaces are trimmed only for screen rows. History lines are
						// already stored without trailing blanks.
						int spaceLine = this.width - 1;

						for (; spaceLine >= 0; spaceLine--) {
							if (this.cells[spaceLine + lineStart].Character != ' ')
								break;
						}

						// get cells from text
						for (int i = sX; i <= eX && i <= spaceLine; i++) {
							TerminalCell cell = this.cells[lineStart + i];
							buffer.Append (cell.Character);
							lineIsBroken = cell.IgnoreEndOfLine;
						}
					}

					if (++lineNumber <= this.selectionEnd.Y) {
						// do not add a line break after a wrapped line in stream selection
						if (this.selectionMode != TextSelectionMode.Block && lineIsBroken)
							continue;

						// add end-of-line
						buffer.Append ('\n');
					}
				}

				if (buffer.Length == 0)
					return (null);

				// Any run of trailing line breaks is collapsed to a single one.
				bool wasEmptyLine = buffer[buffer.Length - 1] == '\n';

				// remove all '\n's at the end of the selection
				while (buffer.Length > 0) {
					if (buffer[buffer.Length - 1] != '\n')
						break;

					buffer.Length--;
				}

				// readd the empty line
				if (wasEmptyLine)
					buffer.Append ('\n');

				// return CR NL for Windows
				return (buffer.ToString ().Replace ("\n", "\r\n"));
			}
			finally {
				// release lock
				if (isMyLock)
					Monitor.Exit (cSync);
			}
		}

		/// <summary>
		/// Gets type of one cell with respect to the wordwise selection.
		/// </summary>
		/// <param name="cells">Line to take type from.</param>
		/// <param name="character">Character in the line to get type of.</param>
		/// <returns>Type of the cell</returns>
		/// <remarks>
		/// 0 is a space, 1 is a punctuation character, 2 is a letter, digit, a non-ASCII character or one of "-./_"
		/// </remarks>
		public static int GetCellValueType (TerminalCell[] cells, int character)
		{
			// validate
			if (character >= cells.Length)
				return 0;

			// compare
			char value = cells[character].Character;
			// Controls, space and DEL count as gaps. Letters, digits, any character from 128 up
			// and "-./_" form words. Everything else is punctuation.
			if (value <= ' ' || value == 127)
				return 0;
			else if (value >= 128 ||
				char.IsLetterOrDigit (value) ||
				value == '-' || value == '.' || value == '/' || value == '_')
				return 2;
			else
				return 1;
		}

		/// <summary>
		/// Gets the beginning or the end of a pointed text area delimited by given criteria.
		/// </summary>
		/// <param name="cell">The point somewhere in the text.</param>
		/// <param name="loopType">The kind of text area to look up.</param>
		/// <param name="toLineStart">Whether to get the beginning or the end of the area.</param>
		/// <returns>The found boundary.</returns>
		public Point GetTextBegin (Point cell, SLB loopType, bool toLineStart)
		{
			// apply simple case skip operations
			switch (loopType) {
				case SLB.A:
					return cell;
				case SLB.C:
					int number = toLineStart ? 0 : (this.width - 1);
					return new Point (number, cell.Y);
			}

			bool isLocked = false;
			object cSync = null;

			Point result;
			try {
				Monitor.Enter (cSync = this.sync, ref isLocked);

				// validate the search surface
				if (!(cell.Y >= -this.historyBuffer.Count && cell.Y < this.height && cell.X >= 0 && cell.X < this.width))
					return cell;

				// select the line to operate with
				TerminalCell[] cells;
				int cVectRes;
				if (cell.Y < 0) {
					cells = (TerminalCell[]) this.historyBuffer[(-cell.Y) - 1];
					cVectRes = 0;
				}
				else {
					cells = this.cells;
					cVectRes = cell.Y * this.width;
				}

				// remember center type
				int type = GetCellValueType (cells, cVectRes + cell.X);

				// apply backward slide
				if (toLineStart) {
					Point previousPosition = cell;
					for (int i = cell.X; i >= 0; i--) {
						int i2cm = GetCellValueType (cells, cVectRes + i);

						if (i2cm != type)
							break;

						previousPosition.X = i;

						// move to the previous line when we arrived at the start
						if (i == 0) {
							// At column 0 of row 0 or a history row, the search continues into the
							// next older history line, but only if that line is full width,
							// wrapped, and ends with the same type.
							if (previousPosition.Y <= 0) {
								if (-previousPosition.Y < this.historyBuffer.Count) {
									cells = (TerminalCell[]) this.historyBuffer[-previousPosition.Y];
									int cellsA0 = cells.Length - 1;
									if (cells.Length < this.width ||
										!cells[cellsA0].IgnoreEndOfLine ||
										GetCellValueType (cells, cellsA0) != type)
										break;
									i = this.width - 1;
									previousPosition.Y--;
									previousPosition.X = i;
									continue;
								}
							}

							// continue on the previous screen line when it was wrapped and its type matches
							if (previousPosition.Y > 0 &&
								cells[cVectRes - 1].IgnoreEndOfLine &&
								GetCellValueType (cells, cVectRes - 1) == type) {
								i = this.width - 1;
								cVectRes -= this.width;
								previousPosition.Y--;
								previousPosition.X = i;
							}
						}
					}

					result = previousPosition;
				}
				// apply forward slide
				else {
					Point nextPosition = cell;

					for (int i = cell.X; i < this.width; i++) {
						int i2cm = GetCellValueType (cells, cVectRes + i);

						if (i2cm != type)
							break;

						nextPosition.X = i;

						// move to the next line when we arrived at the end
						if (i == this.width - 1) {
							if (nextPosition.Y < 0) {
								if (cells.Length < this.width)
									break;
								else if (!cells[cells.Length - 1].IgnoreEndOfLine)
									break;
								// From history row -1, the forward search continues onto screen
								// row 0. From rows further up, it continues onto the next newer
								// history line.
								if (nextPosition.Y == -1)
									cells = this.cells;
								else
									cells = (TerminalCell[]) this.historyBuffer[-nextPosition.Y - 2];
								if (GetCellValueType (cells, 0) != type)
									break;
								i = 0;
								nextPosition.Y++;
								nextPosition.X = i;
							}
							else if (nextPosition.Y < (this.height - 1)) {
								// continue on the next line when this one is wrapped and the types match
								if (cells[cVectRes + i].IgnoreEndOfLine && GetCellValueType (cells, cVectRes + i + 1) == type) {
									cVectRes += this.width;
									i = 0;
									nextPosition.Y++;
									nextPosition.X = i;
								}
							}
						}
					}

					result = nextPosition;
				}
			}
			finally {
				// release lock
				if (isLocked)
					Monitor.Exit (cSync);
			}
			
			return (result);
		}

		/// <summary>
		/// Sets new selection for the terminal.
		/// </summary>
		/// <param name="begin">The starting point.</param>
		/// <param name="end">The ending point.</param>
		/// <param name="mode">The selection type.</param>
		/// <param name="loopType">The selection extension.</param>
		public void SetSelection (Point begin, Point end, TextSelectionMode mode, SLB loopType)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				// check state
				if (this.lockState >= 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is locked.");

				// start < end
				bool isSwapped = false;
				switch (mode) {
					// start.X < end.X for block mode
					case TextSelectionMode.Block:
						if (begin.X > end.X)
							isSwapped = true;
						break;
					// start.Y < end.Y || (start.Y == end.Y && start.X < end.X) for stream mode
					default:
						if (begin.Y > end.Y || (begin.Y == end.Y && begin.X > end.X))
							isSwapped = true;
						break;
				}

				if (isSwapped) {
					Point swap = begin;
					begin = end;
					end = swap;
				}

				// restrict to bounds
				begin = new Point (Math.Max (Math.Min (begin.X, this.width), 0),
					Math.Max (Math.Min (begin.Y, this.height), -HistoryLineCount));
				end = new Point (Math.Max (Math.Min (end.X, this.width), 0),
					Math.Max (Math.Min (end.Y, this.height), -HistoryLineCount));

				if (loopType != SLB.A) {
					// adjust for extended selection
					begin = GetTextBegin (begin, loopType, true);
					// Word and line extension moves begin to the start of its area and end to its
					// finish.
					end = GetTextBegin (end, loopType, false);
				}
				// clear the selection otherwise
				else if (mode == TextSelectionMode.Stream) {
					// A stream selection without an extension and with equal ends is cleared.
					if (begin == end) {
						mode = (TextSelectionMode) (-1);
					}
				}

				// arrange the block selection for drawing
				if (mode == TextSelectionMode.Block) {
					// A block selection is stored with begin as the top-left corner and end as the
					// bottom-right corner.
					Point newBegin = new Point (Math.Min (end.X, begin.X), Math.Min (end.Y, begin.Y));
					Point newEnd = new Point (Math.Max (end.X, begin.X), Math.Max (end.Y, begin.Y));
					begin = newBegin;
					end = newEnd;
				}

				// skip when the selection don't change
				if (begin == this.selectionBegin && end == this.selectionEnd && mode == this.selectionMode)
					return;

				if (this.selectionMode != mode) {
					// visualize new selection
					if (mode != (TextSelectionMode) (-1))
						RefreshSelection (begin, end);
					// remove old selection
					if (this.selectionMode != (TextSelectionMode) (-1))
						RefreshSelection (this.selectionBegin, this.selectionEnd);
				}
				else if (this.selectionMode == TextSelectionMode.Stream) {
					// refresh both selections if they do not overlap
					if (begin.Y > this.selectionEnd.Y || (begin.Y == this.selectionEnd.Y && begin.X >= this.selectionEnd.X) ||
						(end.Y < this.selectionBegin.Y || (end.Y == this.selectionBegin.Y && end.X <= this.selectionBegin.X)))
					{
						RefreshSelection (this.selectionBegin, this.selectionEnd);
						RefreshSelection (begin, end);
					}
					else
					{
						// add to the left of the old block
						if (begin.Y < this.selectionBegin.Y || (begin.Y == this.selectionBegin.Y && begin.X < this.selectionBegin.X))
							RefreshSelection (begin, this.selectionBegin);
						// add to the right of the old block
						if ((end.Y > this.selectionEnd.Y || (end.Y == this.selectionEnd.Y && end.X > this.selectionEnd.X)))
							RefreshSelection (this.selectionEnd, end);
						// remove from the right of the old block
						if ((end.Y < this.selectionEnd.Y || (end.Y == this.selectionEnd.Y && end.X < this.selectionEnd.X)))
							RefreshSelection (end, this.selectionEnd);
						// remove from the left of the old block
						if ((begin.Y > this.selectionBegin.Y || (begin.Y == this.selectionBegin.Y && begin.X > this.selectionBegin.X)))
							RefreshSelection (this.selectionBegin, begin);
					}
				}
				else if (this.selectionMode == TextSelectionMode.Block) {
					// refresh both selections except their intersection
					Rectangle oldRect = new Rectangle (
						this.selectionBegin.X, this.selectionBegin.Y,
						this.selectionEnd.X - this.selectionBegin.X, this.selectionEnd.Y - this.selectionBegin.Y);
					Rectangle newRect = new Rectangle (begin.X, begin.Y, end.X - begin.X, end.Y - begin.Y);
					// For block selections, cells inside both rectangles are not refreshed.
					Rectangle intersection = Rectangle.Intersect (oldRect, newRect);
					RefreshBlockSelection (oldRect, intersection);
					RefreshBlockSelection (newRect, intersection);
				}

				// update selection structure
				this.selectionMode = mode;
				this.selectionBegin = begin;
				this.selectionEnd = end;

				UpdateScreen ();
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Scrolls the view to show the specified number of history lines.
		/// </summary>
		/// <param name="delta">The number of history lines to show.</param>
		public void ScrollHistory (int delta)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				// check state
				if (this.lockState >= 0) {
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is locked.");
				}

				// update lines
				delta = Math.Min (Math.Max (delta, 0), this.historyBuffer.Count);

				if (this.historyDelta == delta) {
					return; // no scroll detected
				}

				// count lines to be added
				int lines = this.historyDelta - delta;
				this.historyDelta = delta;
				OnHistoryChanged ();

				// repaint whole screen
				if (Math.Abs (lines) >= this.height) {
					UpdateCellsInLocking (0, 0, this.width, this.height);
				}
				else if (lines > 0) {
					// simulate scroll
					UnlockScrollArea (0, lines, this.width, this.height - lines, 0, 0);

					// repaint scrolled lines
					UpdateCellsInLocking (0, this.height - lines, this.width, lines);
				}
				else {
					// emulate scroll
					UnlockScrollArea (0, 0, this.width, this.height + lines, 0, -lines);

					// update participant lines
					UpdateCellsInLocking (0, 0, this.width, -lines);
				}

				UpdateScreen ();
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Locks the buffer for changes.
		/// </summary>
		/// <remarks>
		/// Changes done to the buffer are shown when <see cref="UnlockBuffer"/> is called.
		/// </remarks>
		public void LockBuffer (QLB state)
		{
			// State D is handled exactly like C.
			if (state == QLB.D)
				state = QLB.C;

			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (this.lockState >= 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is locked.");

				// update history
				this.lockState = state;
				// The history count is remembered so that unlocking can tell whether lines were
				// added and raise OnHistoryChanged.
				this.historyState = this.historyBuffer.Count;
				this.scrolledLines = 0;

				// remember true cursor location
				this.oldCursorPos = this.cursorPos;

				// remember true visualization mode
				this.shadowCursorShown = this.isCursorShown;

				// States up to B show changes immediately, so no shadow copy is needed for a later
				// diff.
				if (this.lockState <= QLB.B)
					return; // skip to the end

				if (this.historyDelta == 0) {
					// copy line data to compare
					Array.Copy (this.cells, 0, this.shadowBuffer, 0, this.cells.Length);
				}
				else {
					for (int row = 0; row < this.height; row++) {
						// While history is shown, screen row r shows cells row r - historyDelta. A
						// negative result maps to history entry -1 - that value. For example, with
						// historyDelta 3, row 0 gives -3 and shows history[2].
						int historyRow = row - this.historyDelta;

						if (historyRow >= 0) {
							// copy line data to compare
							Array.Copy (this.cells, historyRow * this.width, this.shadowBuffer, row * this.width, this.width);
						}
						else {
							// copy history line
							historyRow = -1 - historyRow;
							if (historyRow < this.historyBuffer.Count) {
								TerminalCell[] previousLine = (TerminalCell[]) this.historyBuffer[historyRow];
								int lineLength = previousLine.Length;

								// copy line data to compare
								Array.Copy (previousLine, 0, this.shadowBuffer, row * this.width, lineLength);

								// fill the rest of the line
								Array.Copy (this.blankLine, 0, this.shadowBuffer, row * this.width + lineLength, this.width - lineLength);
							}
							else {
								Array.Copy (this.blankLine, 0, this.shadowBuffer, row * this.width, this.width);
							}
						}
					}
				}
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Unlocks the buffer and shows the changes.
		/// </summary>
		/// <remarks>
		/// This method shows changes done to the terminal surface since the last call of <see cref="LockBuffer"/> method.
		/// </remarks>
		public void UnlockBuffer ()
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (this.lockState < 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is not locked.");

				// remove state
				QLB backupState = this.lockState;
				this.lockState = (QLB) (-1);

				// notify about new history lines
				if (this.historyState != this.historyBuffer.Count) {
					OnHistoryChanged ();
				}

				// repaint only the cursor if the changes were shown immediately
				if (backupState <= QLB.B) {
					// A state of exactly zero drew every change as it happened, cursor included.
					// Only positive states up to B still need the old and new cursor cells
					// repainted here.
					if (backupState > 0) {
						if (this.isCursorShown && this.cursorPos.X < this.width)
							UpdateCellsInLocking (this.cursorPos.X, this.cursorPos.Y + this.historyDelta, 1, 1);

						if (this.shadowCursorShown) {
							// The remembered cursor moved up together with the scrolled lines, so
							// its old row is adjusted before it is erased.
							this.oldCursorPos.Y -= this.scrolledLines;
							if (this.cursorPos != this.oldCursorPos || !this.isCursorShown) {
								if (this.oldCursorPos.X < this.width)
									UpdateCellsInLocking (this.oldCursorPos.X, this.oldCursorPos.Y + this.historyDelta, 1, 1);
							}
						}

						UpdateScreen ();
					}
					return;
				}

				int oldSelBegin = 0;
				int oldSelEnd = 0;
				int newSelBegin = 0;
				int newSelEnd = 0;

				// scroll the shadow buffer if the screen was scrolled
				if (this.scrolledLines > 0) {
					// When the whole screen or more has scrolled, nothing in the shadow copy still
					// lines up with the screen, so it is not shifted. The comparison below then
					// repaints whatever differs.
					if (this.scrolledLines < this.height) {
						int shift = this.scrolledLines * this.width;
						int endIndex = this.width * this.height;
						int count = this.height - this.scrolledLines;
						// Shift the shadow copy up by the scrolled rows so that it lines up with
						// the scrolled cells before they are compared. For example, with width 80
						// and 2 scrolled lines, shift is 160 and the first 160 cells of the old
						// screen are dropped.
						Array.Copy (this.shadowBuffer, shift, this.shadowBuffer, 0, endIndex - shift);
						UnlockScrollArea (0, this.scrolledLines, this.width, count, 0, 0);
					}

					// Selection bounds are turned into linear cell indexes using width, so they
					// can be compared with lineIndex. Rows in the history give negative indexes.
					oldSelBegin = this.selectionBegin.Y * this.width + this.selectionBegin.X;
					oldSelEnd = this.selectionEnd.Y * this.width + this.selectionEnd.X;

					// update state
					UpdateSelectionScroll (this.scrolledLines);

					newSelBegin = this.selectionBegin.Y * this.width + this.selectionBegin.X;
					newSelEnd = this.selectionEnd.Y * this.width + this.selectionEnd.X;
				}

				// highlight differences and watch for selection changes
				int lineIndex = 0;
				int showDataStart = this.historyDelta * this.width;

				// iterate over all lines
				for (int rowIndex = this.historyDelta; rowIndex < this.height; rowIndex++) {
					// check if this line contains the new or the old cursor
					bool isBlinkedCursorLine = (rowIndex == (this.cursorPos.Y + this.historyDelta) && this.isCursorShown) ||
						(rowIndex == (this.oldCursorPos.Y + this.historyDelta) && this.shadowCursorShown);
					bool dataConsidered = true;
					int trackingStart = 0;

					// iterate over all columns
					for (int columnIndex = 0; columnIndex <= this.width; columnIndex++) {
						bool newConsidered;
						if (columnIndex < this.width) {
							newConsidered = false;

							// look for cursor position
							if ((!isBlinkedCursorLine || (columnIndex != this.cursorPos.X && columnIndex != this.oldCursorPos.X))) {
								TerminalCell newCell = this.cells[lineIndex];
								TerminalCell oldCell = this.shadowBuffer[showDataStart];

								// look for same char, attributes and color
								if (newCell.BackColor == oldCell.BackColor && newCell.Character == oldCell.Character) {
									// Spaces are compared only by character and background,
									// because their foreground and attributes do not show.
									if (newCell.Character == ' ') {
										newConsidered = true;
									}
									else if (newCell.ForeColor == oldCell.ForeColor && newCell.Bold == oldCell.Bold &&
											 newCell.Italic == oldCell.Italic && newCell.Underline == oldCell.Underline &&
											 newCell.Blink == oldCell.Blink) {
										newConsidered = true;
									}
								}
							}

							// After a scroll the selection moves with the text. A cell whose
							// content is unchanged but whose selected state flipped still needs a
							// repaint.
							if (newConsidered && this.selectionMode >= 0 && this.scrolledLines > 0) {
								// check for changed selection
								bool oldSelected = oldSelBegin <= lineIndex && lineIndex <= oldSelEnd;
								bool nowSelected = newSelBegin <= lineIndex && lineIndex <= newSelEnd;
								if (oldSelected != nowSelected) {
									newConsidered = false;
								}
							}

							lineIndex++;
							showDataStart++;
						}
						else {
							// last iteration marks end of unmatched sequence
							newConsidered = true;
						}

						// A run of changed cells starts where the comparison turns false and is
						// flushed where it turns true again. This means only the changed column
						// ranges of each row are marked for repaint.
						if (newConsidered != dataConsidered) {
							if (!dataConsidered) {
								// update the changed part of the line
								UpdateCellsInLocking (trackingStart, rowIndex, columnIndex - trackingStart, 1);
							}

							dataConsidered = newConsidered;
							trackingStart = columnIndex;
						}
					}
				}

				UpdateScreen ();
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Called when the number of history lines or the history scroll position changed.
		/// </summary>
		internal virtual void OnHistoryChanged ()
		{
		}

		/// <summary>
		/// Shows the pending changes.
		/// </summary>
		internal virtual void UpdateScreen ()
		{
		}

		/// <summary>
		/// Marks the specified cells as changed.
		/// </summary>
		internal virtual void UpdateCellsInLocking (int column, int line, int columns, int lines)
		{
		}

		/// <summary>
		/// Marks the specified cells as erased.
		/// </summary>
		internal virtual void UpdateErasedCells (int column, int line, int columns, int lines)
		{
		}

		/// <summary>
		/// Marks the specified cells as moved.
		/// </summary>
		internal virtual void UnlockScrollArea (int sourceColumn, int sourceLine, int columns, int lines, int targetColumn, int targetLine)
		{
		}

		/// <summary>
		/// Copies a block of cells within the screen.
		/// </summary>
		private void CopyCells (int sourceColumn, int sourceLine, int columns, int lines, int targetColumn, int targetLine)
		{
			// The copy goes through a temporary array, so source and target blocks may overlap in
			// any direction.
			TerminalCell[] temp = new TerminalCell[columns * lines];
			for (int i = 0; i < lines; i++) {
				Array.Copy (this.cells, (i + sourceLine) * this.width + sourceColumn, temp, i * columns, columns);
			}
			for (int i = 0; i < lines; i++) {
				Array.Copy (temp, i * columns, this.cells, (i + targetLine) * this.width + targetColumn, columns);
			}
		}

		/// <summary>
		/// Fills an area of the screen with blank cells.
		/// </summary>
		private void FillScreenArea (int column, int line, int columns, int lines)
		{
			TerminalCell space = new TerminalCell ();
			space.Character = ' ';
			space.BackColor = backColorIndex;
			space.ForeColor = foreColorIndex;
			space.Italic = false;
			space.Underline = ConsoleUnderline.None;
			space.Bold = false;
			space.Blink = false;

			int index = line * this.width + column;
			for (int row = 0; row < lines; index += this.width, row++) {
				for (int i = 0; i < columns; i++) {
					this.cells[index + i] = space;
				}
			}
		}

		/// <summary>
		/// Checks whether the area lies within the screen.
		/// </summary>
		private bool IsValidArea (int column, int line, int columns, int lines)
		{
			if (column < 0 || line < 0 || columns <= 0 || lines <= 0)
				return false;

			if (column + columns > this.width)
				return false;

			if (line + lines > this.height)
				return false;

			return true;
		}

		/// <summary>
		/// Erases an area of the screen.
		/// </summary>
		public void EraseArea (int column, int line, int columns, int lines)
		{
			if (!IsValidArea (column, line, columns, lines))
				return;

			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				ClearSelection ();
				FillScreenArea (column, line, columns, lines);

				if (this.lockState <= QLB.B) {
					UpdateScreen ();
					UpdateErasedCells (column, line + this.historyDelta, columns, lines);

					if (this.lockState <= 0) {
						RestoreCursorVisibility ();
					}
					else {
						this.oldCursorPos.Y -= this.scrolledLines;
						this.scrolledLines = 0;

						// the old cursor was erased
						if (this.oldCursorPos.X >= 0 && this.oldCursorPos.Y >= 0 &&
							this.oldCursorPos.X < column + columns && this.oldCursorPos.Y < lines + line)
							this.shadowCursorShown = false;
					}
				}
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Erases the part of an area that lies outside of another area.
		/// </summary>
		private void EraseArea (Rectangle area, Rectangle keptArea)
		{
			if (keptArea.IsEmpty) {
				EraseArea (area.X, area.Y, area.Width, area.Height);
				return;
			}

			this.cachedRectangles[0] = new Rectangle (0, 0, this.width, keptArea.Top);
			this.cachedRectangles[1] = new Rectangle (0, keptArea.Bottom, this.width, this.height - keptArea.Bottom);
			this.cachedRectangles[2] = new Rectangle (0, keptArea.Top, keptArea.Left, keptArea.Height);
			this.cachedRectangles[3] = new Rectangle (keptArea.Right, keptArea.Top, this.width - keptArea.Right, keptArea.Height);
			for (int i = 0; i < 4; i++) {
				Rectangle clipped = Rectangle.Intersect (this.cachedRectangles[i], area);
				if (!clipped.IsEmpty)
					EraseArea (clipped.X, clipped.Y, clipped.Width, clipped.Height);
			}
		}

		/// <summary>
		/// Moves an area of the screen to another position and erases the uncovered part.
		/// </summary>
		public void MoveArea (int sourceColumn, int sourceLine, int columns, int lines, int targetColumn, int targetLine)
		{
			if (!IsValidArea (sourceColumn, sourceLine, columns, lines))
				return;
			if (!IsValidArea (targetColumn, targetLine, columns, lines))
				return;

			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (this.lockState < 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is not locked.");

				ClearSelection ();

				Rectangle source = new Rectangle (sourceColumn, sourceLine, columns, lines);
				Rectangle target = new Rectangle (targetColumn, targetLine, columns, lines);
				Rectangle intersection = Rectangle.Intersect (source, target);

				// When the lock state defers painting, only the cells change, and UnlockBuffer
				// later finds the moved cells by comparing with its copy.
				if (this.lockState > QLB.B) {
					CopyCells (sourceColumn, sourceLine, columns, lines, targetColumn, targetLine);
					// Only the part of the source that the target did not cover is blanked.
					EraseArea (source, intersection);
				}
				else {
					UpdateScreen ();
					if (this.lockState <= 0)
						HideCursorTemporarily ();

					CopyCells (sourceColumn, sourceLine, columns, lines, targetColumn, targetLine);

					if (this.historyDelta > 0) {
						int visibleLines = this.height - this.historyDelta;
						if (visibleLines > 0) {
							// lines moved below the visible part are repainted instead
							int hiddenLines = Math.Min (Math.Max (0, Math.Max (source.Bottom, target.Bottom) - visibleLines), lines);
							if (hiddenLines < lines)
								UnlockScrollArea (sourceColumn, sourceLine + this.historyDelta, columns, lines - hiddenLines, targetColumn, targetLine + this.historyDelta);
							if (hiddenLines > 0)
								UpdateCellsInLocking (targetColumn, targetLine + this.historyDelta + lines - hiddenLines, columns, hiddenLines);
						}
					}
					else {
						UnlockScrollArea (sourceColumn, sourceLine + this.historyDelta, columns, lines, targetColumn, targetLine + this.historyDelta);
					}

					EraseArea (source, intersection);

					UpdateScreen ();
					if (this.lockState <= 0)
						RestoreCursorVisibility ();
				}
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Performs a screen or tab stop feature.
		/// </summary>
		public void ProcessFeature (TLB feature)
		{
			switch (feature) {
				case TLB.A:
					ApplyScreenFeature (feature);
					break;

				case TLB.D:
					// set a tab stop at the cursor
					if (this.tabStops.Count == 0) {
						this.tabStops.Add (this.cursorPos.X);
						break;
					}
					int index = this.tabStops.BinarySearch (this.cursorPos.X);
					// A new stop is inserted in sorted order, and a duplicate is ignored.
					if (index < 0)
						this.tabStops.Insert (~index, this.cursorPos.X);
					break;

				case TLB.B:
					// remove the tab stop at the cursor
					if (this.tabStops.Count > 0) {
						int position = this.tabStops.BinarySearch (this.cursorPos.X);
						if (position >= 0)
							this.tabStops.RemoveAt (position);
					}
					break;

				case TLB.C:
					// remove all tab stops
					this.tabStops.Clear ();
					break;

				default:
					throw HKB.WC ("feature", feature, "Argument is out of range of valid values.");
			}
		}

		/// <summary>
		/// Performs a screen feature (fills the screen with the test pattern).
		/// </summary>
		private void ApplyScreenFeature (TLB feature)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (this.lockState < 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is not locked.");

				ClearSelection ();
				if (this.lockState <= QLB.B)
					UpdateScreen ();
				if (this.lockState <= 0)
					HideCursorTemporarily ();

				if (feature == TLB.A) {
					TerminalCell pattern = new TerminalCell ();
					pattern.Character = 'E';
					pattern.ForeColor = 7;
					for (int i = 0; i < this.cells.Length; i++)
						this.cells[i] = pattern;

					if (this.lockState <= QLB.B)
						UpdateCellsInLocking (0, 0, this.width, this.height);
				}
				else {
					throw HKB.WC ("feature", feature, "Argument is out of range of valid values.");
				}

				if (this.lockState <= QLB.B)
					UpdateScreen ();
				if (this.lockState <= 0)
					RestoreCursorVisibility ();
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Gets a copy of a screen line without trailing blank cells.
		/// </summary>
		private TerminalCell[] GetLine (int line)
		{
			int start = line * this.width;
			for (int i = this.width - 1; i >= 0; i--) {
				// Trailing cells that are spaces on background 0 are dropped, so history lines can
				// be shorter than the width, down to zero cells.
				if (this.cells[start + i].Character == ' ' && this.cells[start + i].BackColor == 0)
					continue;

				TerminalCell[] result = new TerminalCell[i + 1];
				Array.Copy (this.cells, start, result, 0, i + 1);
				return result;
			}
			return new TerminalCell[0];
		}

		/// <summary>
		/// Scrolls the scrolling region one line up.
		/// </summary>
		private void ScrollingRegionLineMove ()
		{
			// With a partial scroll region, only that region moves up and nothing goes to history.
			// The cursor is moved back up because the caller had already moved it past
			// scrollBottom.
			if (this.scrollTop != 0 || this.scrollBottom != this.height) {
				this.cursorPos.Y--;
				MoveArea (0, this.scrollTop + 1, this.width, this.scrollBottom - this.scrollTop - 1, 0, this.scrollTop);
				return;
			}

			// The old cursor has to be erased before the screen content moves. This only happens
			// once per lock, while scrolledLines is still 0, or on every scroll when changes are
			// shown immediately.
			bool updateOldCursor = false;
			if (this.lockState <= QLB.B) {
				UpdateScreen ();
				updateOldCursor = true;
			}
			else if (this.scrolledLines == 0) {
				updateOldCursor = true;
			}

			// hide the old cursor
			if (updateOldCursor && this.shadowCursorShown) {
				this.shadowCursorShown = false;
				bool cursorShown = this.isCursorShown;
				this.isCursorShown = false;
				UpdateCellsInLocking (this.oldCursorPos.X, this.oldCursorPos.Y + this.historyDelta, 1, 1);
				UpdateScreen ();
				this.isCursorShown = cursorShown;
			}

			// move the first line to the history
			if (this.activeBuffer == RLB.A) {
				// Only screen A feeds the history. A maximum of 0 keeps no history at all.
				if (this.maxHistoryLines > 0)
					this.historyBuffer.Insert (0, GetLine (0));
				// The history is trimmed to maxHistoryLines. Because of the >=, RemoveRange is
				// also called with a count of 0 when the history is exactly full.
				if (this.historyBuffer.Count >= this.maxHistoryLines)
					this.historyBuffer.RemoveRange (this.maxHistoryLines, this.historyBuffer.Count - this.maxHistoryLines);
			}

			CopyCells (0, 1, this.width, this.height - 1, 0, 0);
			FillScreenArea (0, this.height - 1, this.width, 1);

			// When the view is at the bottom, the visible screen really scrolls, and scrolledLines
			// lets UnlockBuffer shift its shadow copy to match.
			if (this.historyDelta == 0) {
				if (this.lockState <= QLB.B) {
					this.cursorPos.Y--;
					UpdateSelectionScroll (1);
					UnlockScrollArea (0, 1, this.width, this.height - 1, 0, 0);
					UpdateErasedCells (0, this.height - 1, this.width, 1);
					// The cursor is restored right away only for states below B. State B defers it
					// to UnlockBuffer.
					if (this.lockState < QLB.B)
						RestoreCursorVisibility ();
				}
				else {
					this.cursorPos.Y--;
				}
				this.scrolledLines++;
				return;
			}

			// keep the view on the same history lines
			if (this.activeBuffer == RLB.A) {
				this.cursorPos.Y--;
				// When history is being viewed, the view offset grows by one, so the same lines
				// stay on screen while new output scrolls out of sight.
				this.historyDelta++;
				UpdateSelectionScroll (1);
				return;
			}

			this.cursorPos.Y--;
			UpdateSelectionScroll (1);
		}

		/// <summary>
		/// Clears the screen and moves the cursor home.
		/// </summary>
		/// <param name="clearHistory">Whether to clear the history as well.</param>
		public void Clear (bool clearHistory)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				SetCursorPosition (0, 0);
				EraseArea (0, 0, this.width, this.height);
				if (clearHistory) {
					ClearSelection ();
					// While screen B is active, the primary screen rows stored at the start of the
					// history are kept, so switching back can restore them.
					if (this.activeBuffer == RLB.B)
						this.historyBuffer.RemoveRange (this.height, this.historyBuffer.Count - this.height);
					else
						this.historyBuffer.Clear ();
					ScrollHistory (0);
				}
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Switches between the primary and the alternate screen.
		/// </summary>
		/// <param name="buffer">The screen to activate.</param>
		/// <param name="clear">Whether to clear the activated screen.</param>
		public void SetActiveBuffer (RLB buffer, bool clear)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (this.lockState < 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is not locked.");

				if (this.activeBuffer == buffer)
					return;

				switch (buffer) {
					case RLB.A:
					case RLB.B:
						QLB state = this.lockState;
						// States that show changes immediately are switched to C for the rest of
						// the lock, so the swapped screen is redrawn by the diff in UnlockBuffer.
						if (state <= QLB.B) {
							UnlockBuffer ();
							ClearSelection ();
							LockBuffer (QLB.C);
						}
						else if (this.scrolledLines > 0 && this.scrolledLines < this.height || this.selectionMode >= 0) {
							UnlockBuffer ();
							ClearSelection ();
							LockBuffer (state);
						}

						bool historyChanged = false;
						if (this.historyDelta != 0) {
							this.historyDelta = 0;
							historyChanged = true;
						}

						if (buffer == RLB.B) {
							if (this.historyBuffer.Count < this.maxHistoryLines - 1)
								historyChanged = true;
							// Each screen row is inserted at index 0, so the bottom row ends up
							// newest. This is reversed by RemoveRange(0, height) when switching
							// back.
							for (int i = 0; i < this.height; i++)
								this.historyBuffer.Insert (0, GetLine (i));
						}
						else {
							this.historyBuffer.RemoveRange (0, this.height);
							if (this.historyBuffer.Count < this.maxHistoryLines - 1)
								historyChanged = true;
						}

						if (historyChanged)
							OnHistoryChanged ();

						TerminalCell[] swap = this.cells;
						this.cells = this.alternateCells;
						this.alternateCells = swap;
						this.activeBuffer = buffer;

						if (clear)
							FillScreenArea (0, 0, this.width, this.height);
						break;
				}
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>Gets the current cursor column.</summary>
		public int CursorLocationX
		{
			get { return this.cursorPos.X; }
		}


		/// <summary>
		/// Gets the current cursor column, normalized to be less than the terminal width.
		/// </summary>
		/// <remarks>
		/// If you need the possibly denormalized value, use CursorLocationX instead.
		/// </remarks>
		public int NormalizedCursorLocationX
		{
			get {
				bool isMyLock = false;
				object cSync = null;
				try {
					Monitor.Enter (cSync = this.sync, ref isMyLock);

					return Math.Min (this.cursorPos.X, this.width - 1);
				}
				finally { if (isMyLock) Monitor.Exit (cSync); }
			}
		}

		/// <summary>Gets the current cursor row.</summary>
		public int CursorLocationY
		{
			get { return this.cursorPos.Y; }
		}

		/// <summary>
		/// Gets or sets if the cursor is shown.
		/// </summary>
		public bool CursorVisible
		{
			get { return this.isCursorShown; }
			set {
				bool isMyLock = false;
				object cSync = null;
				try {
					Monitor.Enter (cSync = this.sync, ref isMyLock);
					if (this.isCursorShown == value)
						return;

					this.isCursorShown = value;

					if (this.lockState <= 0)
						UpdateCellsInLocking (this.cursorPos.X, this.cursorPos.Y + this.historyDelta, 1, 1);
				}
				finally { if (isMyLock) Monitor.Exit (cSync); }
			}
		}

		/// <summary>
		/// Temporarily hides the cursor while carrying out a block operation.
		/// </summary>
		private void HideCursorTemporarily ()
		{
			if (this.isCursorShown) {
				this.isCursorShown = false;

				if (this.cursorPos.X < this.width) {
					UpdateCellsInLocking (this.cursorPos.X, this.cursorPos.Y + this.historyDelta, 1, 1);
					UpdateScreen ();
				}

				this.isCursorShown = true;
			}
		}

		/// <summary>
		/// Shows the cursor again after it has been temporarily hidden.
		/// </summary>
		private void RestoreCursorVisibility ()
		{
			if (this.isCursorShown) {
				UpdateCellsInLocking (this.cursorPos.X, this.cursorPos.Y + this.historyDelta, 1, 1);
				UpdateScreen ();
			}
		}

		/// <summary>
		/// Gets the height of the screen.
		/// </summary>
		public int Height { get { return this.height; } }

		/// <summary>
		/// Gets the width of the screen.
		/// </summary>
		public int Width { get { return this.width; } }

		/// <summary>
		/// Gets the content of the screen buffer.
		/// </summary>
		public TerminalCell[] LineCells
		{
			get { return this.cells; }
		}

		/// <summary>
		/// Sets the cursor position within the terminal.
		/// </summary>
		public void SetCursorPosition (int column, int line)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				int oldLookX = this.cursorPos.X;
				int oldLookY = this.cursorPos.Y;

				// clip to the screen
				this.cursorPos.X = Math.Max (Math.Min (column, this.width - 1), 0);
				this.cursorPos.Y = Math.Max (Math.Min (line, this.height - 1), 0);

				// update visualization
				if (this.isCursorShown) {
					if (this.lockState <= 0) {
						UpdateCellsInLocking (oldLookX, oldLookY + this.historyDelta, 1, 1);
						UpdateCellsInLocking (this.cursorPos.X, this.cursorPos.Y + this.historyDelta, 1, 1);
					}
				}
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Types a string on the cursor position into the virtual terminal.
		/// </summary>
		/// <param name="value">Text to type in on the cursor position.</param>
		public void TypeInString (string value)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (this.lockState < 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is not locked.");

				// changed part of the line
				int operationX = this.cursorPos.X;
				int bufferedX = this.cursorPos.X;

				// the cell under the cursor is updated as well when the cursor is shown
				bool duplicateWide;
				// With the cursor shown and changes drawn immediately, the changed span is widened
				// by one cell so the cell that held the cursor is repainted too.
				if (this.lockState < QLB.B) {
					duplicateWide = this.isCursorShown;
					if (duplicateWide && operationX < this.width)
						bufferedX++;
				}
				else
					duplicateWide = false;

				// default values
				TerminalCell currentChar = new TerminalCell ();
				currentChar.BackColor = this.backColorIndex;
				currentChar.ForeColor = this.foreColorIndex;
				currentChar.Italic = this.charItalic;
				currentChar.Underline = this.charUnderline;
				currentChar.Bold = (this.charWeight == OLB.B);
				currentChar.Blink = (this.charFlash != PLB.A);

				// for each character
				for (int charIndex = 0; charIndex < value.Length; charIndex++)
				{
					char addValue = value[charIndex];

					switch (addValue) {
						case '\a':
							OnRequestAction (RequestedAction.RingBell);
							break;

						case '\b': // 8
						case '\u007f': // backspace on a linux system
							// move cursor if there are any characters on this line
							if (this.cursorPos.X > 0) {
								this.cursorPos.X--;
								// DEL also blanks the cell it moves onto. A plain backspace only
								// moves the cursor.
								if (addValue == '\u007f')
								{
									currentChar.Character = ' ';
									currentChar.IgnoreEndOfLine = false;
									this.cells[this.cursorPos.Y * this.width + this.cursorPos.X] = currentChar;
								}
								if (this.cursorPos.X < operationX)
									operationX = this.cursorPos.X;
							}
							// or go to previous line when backspace wrap is on
							else if (this.cursorPos.Y > 0 && this.options.IsBackspaceWrap) {
								if (this.lockState <= QLB.B) {
									if (bufferedX > operationX)
										UpdateCellsInLocking (operationX, this.cursorPos.Y + this.historyDelta, bufferedX - operationX, 1);

									operationX = this.width - 1;

									if (!duplicateWide)
										bufferedX = operationX;
									else
										bufferedX = this.width;
								}

								this.cursorPos.Y--;
								this.cursorPos.X = this.width - 1;

								if (addValue == '\u007f')
								{
									currentChar.Character = ' ';
									currentChar.IgnoreEndOfLine = false;
									this.cells[this.cursorPos.Y * this.width + this.cursorPos.X] = currentChar;
								}
							}
							break;

						case '\n': // 10
						case '\r': // 13
							// a line feed at the end of a full line wraps it
							if (this.cursorPos.X >= this.width && addValue == '\n')
								addValue = '\0';

							// update last changes
							if (this.lockState <= QLB.B && bufferedX >= operationX)
								UpdateCellsInLocking (operationX, this.cursorPos.Y + this.historyDelta, bufferedX - operationX + 1, 1);

							switch (addValue) {
								case '\n':
									break;

								case '\r':
									this.cursorPos.X = 0;
									break;

								default:
									// mark the line as wrapped
									this.cells[this.cursorPos.Y * this.width + this.width - 1].IgnoreEndOfLine = true;
									this.cursorPos.X = 0;
									break;
							}

							operationX = this.cursorPos.X;
							bufferedX = this.cursorPos.X;

							if (addValue != '\r') {
								this.cursorPos.Y++;

								// scroll performed
								if (this.cursorPos.Y == this.scrollBottom) {
									ScrollingRegionLineMove ();
									break;
								}

								if (this.cursorPos.Y >= this.height)
									this.cursorPos.Y = this.height - 1;
							}

							// The cursor cell on the new row is also included in the span to
							// repaint.
							if (duplicateWide && operationX < this.width)
								bufferedX++;
							break;

						case '\t':
							bool logicalDoubleWidth = (this.cursorPos.X >= this.width);

							// move the cursor to the next tab stop
							this.cursorPos.X = GetNextTabStop ();

							if (this.cursorPos.X >= this.width) {
								// With DOS wrap, a tab past the last stop acts like a line feed at
								// the end of the line.
								if (this.options.IsDosWrap) {
									goto case '\n';
								}
								else {
									if (logicalDoubleWidth) {
										if (!this.options.IsAutoWrap)
											this.cursorPos.X = this.width - 1;
										else {
											// GetNextTabStop never returns more than the width, so
											// with auto-wrap this keeps the cursor waiting at the
											// width instead of wrapping at once.
											if (this.cursorPos.X <= this.width)
												break;

											goto case '\n';
										}
									}
									else
										this.cursorPos.X = this.width - 1;
								}
							}

							// update value appropriately
							int operationXEnd = this.cursorPos.X;
							if (duplicateWide && operationXEnd < this.width)
								operationXEnd++;
							if (operationXEnd > bufferedX)
								bufferedX = operationXEnd;

							break;

						default:
							// wrap before the character when the line is full
							if (this.cursorPos.X >= this.width) {
								// A printable character on a full line first forces a wrap. The
								// index is stepped back so that the same character is printed
								// again on the new line.
								charIndex--;
								goto case '\n';
							}

							// get the amount of cells to set
							int charCount;
							if (addValue == '\t')
								charCount = ((this.cursorPos.X | 7) + 1) - this.cursorPos.X;
							else
								charCount = 1;

							// remove control character occurrences
							if (addValue < ' ')
								addValue = ' ';

							currentChar.Character = addValue;
							currentChar.IgnoreEndOfLine = false;

							for (int i = 0; i < charCount; i++) {
								this.cells[this.cursorPos.Y * this.width + this.cursorPos.X] = currentChar;

								this.cursorPos.X++;

								// react when the border is exceeded
								if (this.cursorPos.X >= this.width) {
									// stay at the last column when auto-wrap is turned off
									if (!this.options.IsAutoWrap)
										this.cursorPos.X = this.width - 1;

									// wrap later unless in DOS mode
									else if (this.cursorPos.X <= this.width) {
										if (this.options.IsDosWrap)
											goto case '\n';
										break;
									}

									else
										goto case '\n';
								}
							}

							// update value appropriately
							int columnEnd = this.cursorPos.X;
							if (duplicateWide && columnEnd < this.width)
								columnEnd++;
							if (columnEnd > bufferedX)
								bufferedX = columnEnd;

							break;
					}
				}

				// update the changed part of the current line
				if (this.lockState <= QLB.B && bufferedX > operationX) {
					UpdateCellsInLocking (operationX, this.cursorPos.Y + this.historyDelta, bufferedX - operationX, 1);
				}

				if (this.lockState <= 0)
					UpdateScreen ();
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Gets a bitmap of the terminal virtual screen.
		/// </summary>
		/// <param name="font">Custom font to use when printing characters.</param>
		/// <returns>Reference to a bitmap with the terminal screen.</returns>
		[System.Security.SecuritySafeCritical]
		public Bitmap GetScreenImage (TerminalFont font)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				// The bitmap is sized in font cells, for example 80 × 24 cells with an 8 × 16 font
				// give 640 × 384 pixels.
				Bitmap image = new Bitmap (this.width * font.Width, this.height * font.Height);
				using (Graphics g = Graphics.FromImage (image)) {
					DoDrawToGraphics (g, font, 0, 0, this.width, this.height);
				}

				return (image);
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Renders a content of terminal.
		/// </summary>
		/// <param name="graphics">A graphics layer where the content is rendered to.</param>
		/// <param name="font">A font used to render the terminal screen.</param>
		/// <param name="startX">An index of a column where the render process starts.</param>
		/// <param name="startY">An index of a line where the render process starts.</param>
		/// <param name="columnCount">A number of columns that is going to be displayed.</param>
		/// <param name="lineCount">A number of lines that is going to be displayed.</param>
		[System.Security.SecuritySafeCritical]
		public void DoDrawToGraphics (Graphics graphics, TerminalFont font, int startX, int startY, int columnCount, int lineCount)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				// The cached brushes are rebuilt when the palette or the color scheme changed
				// since they were made.
				if (this.palette.O != this.paletteHashCode || this.options.SchemeVersion != this.schemeVersion)
					UpdateCachedColors ();

				ZKB blankBrush = this.cachedBrushes[0];

				// determine the background color of the scheme
				if (this.options.ColorScheme != ColorSchemeType.Standard) {
					int foregroundColor = 0;
					int backgroundColor = 0;
					FontStyle blankStyle;
					this.options.FB (this.palette, false, ConsoleUnderline.None, false, false, ref foregroundColor, ref backgroundColor, out blankStyle);

					// Only a scheme background below 16 replaces the blank brush. Higher indexes
					// keep the palette color 0 brush.
					if (backgroundColor < 16) {
						if (this.cachedBrushes[backgroundColor] == null) {
							this.cachedBrushes[backgroundColor] = new ZKB (this.palette.GetColor (backgroundColor));
						}
						blankBrush = this.cachedBrushes[backgroundColor];
					}
				}

				int lastBack = 0;
				ZKB currentBack = this.cachedBrushes[0];
				int lastFore = 0;
				ZKB currentFore = this.cachedBrushes[0];

				IntPtr hdc;
				if (WKB.BB) {
					hdc = graphics.GetHdc ();
				}
				else {
					graphics.SmoothingMode = SmoothingMode.HighSpeed;
					graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

					hdc = IntPtr.Zero;
				}

				try {
					if (hdc != IntPtr.Zero) {
						WKB.NB (hdc, 6);
						WKB.MB (hdc, 2);
					}

					font.OB ();

					// get dimensions to draw one char
					int charWidth = font.Width;
					int charHeight = font.Height;

					// absolute index of the first visible cell
					int startLn = (startY - this.historyDelta) * this.width + startX;
					int startLr = startY; // row on the screen

					for (int lr = 0; lr < lineCount; lr++) {
						int startLc = startX; // column of a char
						TerminalCell[] line = null;
						if (startLn < 0) {
							// Negative start indexes address history. For example, with width 80,
							// -1 to -80 map to history[0] (the newest line) and -81 maps to
							// history[1].
							int virtualIndex = (-startLn - 1) / this.width;
							if (virtualIndex < this.historyBuffer.Count)
								line = (TerminalCell[]) this.historyBuffer[virtualIndex];
							else
								line = new TerminalCell[0];
						}

						// clear rows out of the screen
						if (startLr < 0 || startLr >= this.height) {
							font.QB (graphics, hdc,
								startLc * charWidth, startLr * charHeight,
								columnCount, blankBrush);
						}
						else {
							// cursor may be in this row
							bool useBlinkedCursor = this.isCursorShown && this.lockState <= 0 && startLr == this.cursorPos.Y + this.historyDelta;

							// get bounds when something is selected
							int selArea = this.width;
							int selAreaEnd = -1;
							int currentAbsoluteIndexRow = startLr - this.historyDelta;
							if (this.selectionMode >= 0)
								if (this.selectionBegin.Y <= currentAbsoluteIndexRow && currentAbsoluteIndexRow <= this.selectionEnd.Y) {
									if (currentAbsoluteIndexRow == this.selectionBegin.Y || this.selectionMode == TextSelectionMode.Block)
										selArea = this.selectionBegin.X;
									else
										selArea = 0;
									if (currentAbsoluteIndexRow == this.selectionEnd.Y || this.selectionMode == TextSelectionMode.Block)
										selAreaEnd = this.selectionEnd.X + 1;
									else
										selAreaEnd = this.width;
								}

							for (int charsCount = 0; charsCount < columnCount; charsCount++) {
								// clear columns left of the screen
								if (startLc < 0) {
									font.QB (graphics, hdc, startLc * charWidth, startLr * charHeight,
										Math.Min (columnCount, -startLc), blankBrush);
									// Columns left of the screen are painted blank in one call,
									// and the loop jumps to the first real column.
									charsCount = -startLc;
									startLc = 0;
									if (charsCount >= columnCount)
										continue;
								}

								FontStyle style = FontStyle.Regular;

								TerminalCell cell;
								if (startLn >= 0) {
									// clear columns right of the screen
									if (startLc >= this.width) {
										font.QB (graphics, hdc, startLc * charWidth, startLr * charHeight,
											columnCount - charsCount, blankBrush);
										continue;
									}
									cell = this.cells[startLn + charsCount];
								}
								else {
									// read the virtual line from a history buffer
									if (startLc >= line.Length)
										cell = this.blankLine[0];
									else
										cell = line[startLc];
								}

								// get colors to be used for this character
								int foreGroundColorToUse = cell.ForeColor;
								int backGroundColorToUse = cell.BackColor;

								if (this.options.ColorScheme == ColorSchemeType.Standard)
									style = this.options.EB (cell.Italic, cell.Underline, cell.Bold, cell.Blink);
								else
									this.options.FB (this.palette, cell.Italic, cell.Underline, cell.Bold, cell.Blink, ref foreGroundColorToUse, ref backGroundColorToUse, out style);

								bool isBlinkedCursor = false;
								bool isSelected = false;

								if (useBlinkedCursor && startLc == this.cursorPos.X) {
									isBlinkedCursor = true;

									// update to cursor appearance
									if (backGroundColorToUse != 3) {
										backGroundColorToUse = 10;
										foreGroundColorToUse = 0;
									}
									else {
										backGroundColorToUse = 11;
										foreGroundColorToUse = 0;
									}
								}
								else if (startLc >= selArea && startLc < selAreaEnd) {
									// invert colors
									int swap = foreGroundColorToUse;
									foreGroundColorToUse = backGroundColorToUse;
									backGroundColorToUse = swap;

									// Swapping equal colors would hide the text, so the background
									// falls back to 7. A swapped foreground of 7 gets background
									// 0.
									if (foreGroundColorToUse == backGroundColorToUse)
										backGroundColorToUse = 7;
									else if (foreGroundColorToUse == 7)
										backGroundColorToUse = 0;

									isSelected = true;
								}

								// update brushes to match the color if different
								if (lastBack != backGroundColorToUse) {
									// Only palette indexes below 16 have cached brushes. Higher
									// indexes get a brush per color change, which is disposed when
									// the color changes again or in the finally block below.
									if (lastBack >= 16)
										currentBack.Dispose (); // a cached brush must not be disposed

									if (backGroundColorToUse >= 16)
										currentBack = new ZKB (this.palette.GetColor (backGroundColorToUse));
									else {
										if (this.cachedBrushes[backGroundColorToUse] == null)
											this.cachedBrushes[backGroundColorToUse] = new ZKB (this.palette.GetColor (backGroundColorToUse));
										currentBack = this.cachedBrushes[backGroundColorToUse];
									}

									lastBack = backGroundColorToUse;
								}

								char charValue = cell.Character;

								// draw a run of spaces at once when possible
								if (!isBlinkedCursor && charValue == ' ' && ((style & (FontStyle.Underline | FontStyle.Strikeout)) == 0)) {
									int n = 1;

									for (; startLc + n < this.width; n++) {
										if (charsCount + n >= columnCount)
											break;

										// stop at the cursor
										if (startLr == this.cursorPos.Y + this.historyDelta && startLc + n == this.cursorPos.X)
											break;

										// stop where the selection changes
										if (isSelected) {
											if (startLc + n >= selAreaEnd)
												break;
										}
										else if (startLc + n < selAreaEnd && startLc + n >= selArea)
											break;

										TerminalCell nextCell;
										if (startLn >= 0)
											nextCell = this.cells[startLn + charsCount + n];
										else {
											if (startLc + n >= line.Length)
												nextCell = this.blankLine[0];
											else
												nextCell = line[startLc + n];
										}

										// stop where the format differs
										if (nextCell.Character != charValue)
											break;
										if (nextCell.Underline != cell.Underline)
											break;
										if (nextCell.Blink != cell.Blink)
											break;
										if (nextCell.BackColor != cell.BackColor)
											break;
									}

									font.QB (graphics, hdc, startLc * charWidth, startLr * charHeight, n,
										currentBack);

									// skip just drawn cells
									startLc += n;
									// n - 1 because the for loop adds the last one. startLc has
									// already been advanced by n.
									charsCount += n - 1;
								}
								else {
									if (lastFore != foreGroundColorToUse) {
										if (lastFore >= 16)
											currentFore.Dispose (); // a cached brush must not be disposed

										if (foreGroundColorToUse >= 16)
											currentFore = new ZKB (this.palette.GetColor (foreGroundColorToUse));
										else {
											if (this.cachedBrushes[foreGroundColorToUse] == null)
												this.cachedBrushes[foreGroundColorToUse] = new ZKB (this.palette.GetColor (foreGroundColorToUse));
											currentFore = this.cachedBrushes[foreGroundColorToUse];
										}

										lastFore = foreGroundColorToUse;
									}

									// rendering has been stopped
									if (this.isStopRendering) {
										return;
									}

									font.RB (graphics, hdc,
										charValue, startLc * charWidth, startLr * charHeight, style,
										currentFore, currentBack);
									startLc++;
								}
							}
						}

						// process next row
						startLn += this.width;
						startLr++;
					}
				}
				finally {
					// release GDI object
					if (hdc != IntPtr.Zero)
						graphics.ReleaseHdc (hdc);

					// release all brushes
					if (lastFore >= 16)
						currentFore.Dispose ();
					if (lastBack >= 16)
						currentBack.Dispose ();
				}
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Saves the terminal contents to a text.
		/// </summary>
		/// <param name="output">Stream to save data to.</param>
		/// <param name="source">Cell data to save.</param>
		/// <param name="includeHistory">Include history scroll back.</param>
		private void SaveToStringStream (Stream output, TerminalCell[] source, bool includeHistory)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (output == null)
					throw new ArgumentNullException ("output");
				if (source == null)
					throw new ArgumentNullException ("cells");

				StreamWriter writer = new StreamWriter (output);

				// extract lines
				ArrayList lines = new ArrayList ();
				if (includeHistory)
					lines.AddRange (this.historyBuffer);

				// convert cells to lines
				int start = 0;
				TerminalCell[] currentLine = new TerminalCell [this.width];

				for (int i = 0; i < source.Length; i++) {
					// add line
					if (start >= this.width) {
						// Lines are inserted at index 0 to match the history, which is newest
						// first. The output loop runs backwards, so the oldest history line comes
						// out first.
						lines.Insert (0, currentLine);
						start = 0;
						currentLine = new TerminalCell[this.width];
					}

					// fill data
					currentLine[start] = source[i];
					start++;
				}

				// add last line because the for loop had never processed it
				lines.Insert (0, currentLine);

				// convert to string
				for (int i = lines.Count - 1; i >= 0; i--) {
					TerminalCell[] array = (TerminalCell[]) lines[i];

					for (int j = 0; j < array.Length; j++) {
						char value = array[j].Character;
						writer.Write (value < ' ' ? ' ' : value);
					}

					writer.WriteLine ();
				}

				writer.Flush ();
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Saves the terminal screen to a text ANSI coded stream.
		/// </summary>
		/// <param name="output">Stream to save data to.</param>
		/// <param name="source">Cell data to save.</param>
		/// <param name="includeHistory">Include history scroll back.</param>
		/// <param name="addHeader">Add a header containing the screen size.</param>
		private void SaveToAnsiStream (Stream output, TerminalCell[] source, bool includeHistory, bool addHeader)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (output == null)
					throw new ArgumentNullException ("output");
				if (source == null)
					throw new ArgumentNullException ("cells");

				StreamWriter writer = new StreamWriter (output);

				// add the screen size
				if (addHeader)
					writer.Write ("\u001b[{0}$|\u001b[{1}*|", this.width, this.height);

				// extract lines
				ArrayList lines = new ArrayList ();
				if (includeHistory)
					lines.AddRange (this.historyBuffer);

				// convert cells to lines
				int start = 0;
				TerminalCell[] currentLine = new TerminalCell [this.width];

				for (int i = 0; i < source.Length; i++) {
					// add line
					if (start >= this.width) {
						lines.Insert (0, currentLine);
						start = 0;
						currentLine = new TerminalCell[this.width];
					}

					// fill data
					currentLine[start] = source[i];
					start++;
				}

				// add last line
				lines.Insert (0, currentLine);

				// storage for ANSI control codes
				ArrayList ansiCodes = new ArrayList ();

				// attributes used by the previous char
				int previousBackColor = -1;
				int previousForeColor = -1;
				ConsoleUnderline previousUnderline = ConsoleUnderline.None;

				// convert to string
				for (int i = lines.Count - 1; i >= 0; i--) {
					TerminalCell[] array = (TerminalCell[]) lines[i];

					for (int j = 0; j < array.Length; j++) {
						// add back color when it changes
						if (previousBackColor != array[j].BackColor) {
							previousBackColor = array[j].BackColor;

							ansiCodes.Add (TerminalPalette.Q (previousBackColor, false));
						}

						// add fore color when it changes
						if (previousForeColor != array[j].ForeColor) {
							previousForeColor = array[j].ForeColor;

							ansiCodes.Add (TerminalPalette.Q (previousForeColor, true));
						}

						// add underline attribute
						if (previousUnderline != array[j].Underline) {
							previousUnderline = array[j].Underline;

							switch (previousUnderline) {
								case ConsoleUnderline.None: // off
									ansiCodes.Add (24); break;
								case ConsoleUnderline.Single: // on
									ansiCodes.Add (4); break;
								case ConsoleUnderline.Double: // double
									ansiCodes.Add (21); break;
							}
						}

						// print affected attributes
						if (ansiCodes.Count > 0) {
							writer.Write ("\u001b[{0}", ansiCodes[0]);

							for (int k = 1; k < ansiCodes.Count; k++)
								writer.Write (";{0}", ansiCodes[k]);

							writer.Write ('m');

							ansiCodes.Clear ();
						}

						// write data
						char value = array[j].Character;
						writer.Write (value < ' ' ? ' ' : value);
					}

					// reset colours
					if (i == 0)
						writer.Write ("\u001b[m");
					else
						writer.Write ("\u001b[m{0}\r\n", array.Length != 0 ? "\b" : string.Empty);

					// Colors are reset after every line, so each line starts its own color codes
					// again.
					previousBackColor = previousForeColor = -1;
				}

				writer.Flush ();
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Saves the terminal screen to a text HTML coded stream.
		/// </summary>
		/// <param name="output">Stream to save data to.</param>
		/// <param name="source">Cell data to save.</param>
		/// <param name="includeHistory">Include history scroll back.</param>
		private void SaveToHtmlStream (Stream output, TerminalCell[] source, bool includeHistory)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (output == null)
					throw new ArgumentNullException ("output");
				if (source == null)
					throw new ArgumentNullException ("cells");

				StreamWriter writer = new StreamWriter (output);

				// write HTML header
				writer.WriteLine ("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
				writer.WriteLine ("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
				writer.WriteLine ("<html xmlns=\"http://www.w3.org/1999/xhtml\">");
				writer.WriteLine ("<head>");
				writer.WriteLine ("<title>Terminal</title>");
				writer.WriteLine ("</head>");
				writer.WriteLine ("<body style=\"font-family: courier new; font-size: 11pt\">");
				writer.WriteLine ();

				// extract lines
				ArrayList lines = new ArrayList ();
				if (includeHistory)
					lines.AddRange (this.historyBuffer);

				// convert cells to lines
				int start = 0;
				TerminalCell[] currentLine = new TerminalCell [this.width];

				int i;
				for (i = 0; i < source.Length; i++) {
					// add line
					if (start >= this.width) {
						lines.Insert (0, currentLine);
						start = 0;
						currentLine = new TerminalCell[this.width];
					}

					// fill data
					currentLine[start] = source[i];
					start++;
				}

				// add last line
				lines.Insert (0, currentLine);

				// attributes used by the previous char
				bool first = true;
				int previousBackColor = 0;
				int previousForeColor = 0;

				ConsoleUnderline previousUnderline = ConsoleUnderline.None;

				// convert to string
				for (i = lines.Count - 1; i >= 0; i--) {
					TerminalCell[] array = (TerminalCell[]) lines[i];

					for (int j = 0; j < array.Length; j++) {
						// add span tag when its properties change
						if (previousBackColor != array[j].BackColor || previousForeColor != array[j].ForeColor || first) {
							previousBackColor = array[j].BackColor;
							previousForeColor = array[j].ForeColor;

							// close the previous span
							if (!first) {
								if (previousUnderline != ConsoleUnderline.None) {
									previousUnderline = ConsoleUnderline.None;
									writer.Write ("</u>");
								}

								writer.Write ("</span>");
							}

							// start next span context
							Color textColor = this.palette.GetColor (previousForeColor);
							Color backColor = this.palette.GetColor (previousBackColor);
							writer.Write ("<span style=\"background-color: #{0:x2}{1:x2}{2:x2}; color: #{3:x2}{4:x2}{5:x2}\">",
										  backColor.R, backColor.G, backColor.B, textColor.R, textColor.G, textColor.B);
						}

						// add underline attribute
						if (previousUnderline != array[j].Underline || first) {
							// close current underline
							if (!first && previousUnderline != ConsoleUnderline.None)
								writer.Write ("</u>");

							previousUnderline = array[j].Underline;

							if (previousUnderline != ConsoleUnderline.None)
								writer.Write ("<u>");
						}

						// write char
						char currentCharacter = array[j].Character;
						// Spaces and control characters become non-breaking spaces, so runs of
						// blanks keep their width in HTML.
						if (currentCharacter <= ' ') // space and char less than 32
							writer.Write ("&nbsp;");
						else if (
							currentCharacter == '<' ||
							currentCharacter == '>' ||
							currentCharacter == '&' ||
							currentCharacter == '"')
							writer.Write ("&#{0};", (int) currentCharacter);
						else
							writer.Write (currentCharacter);

						// clear first run flag
						if (first)
							first = false;
					}

					// go to next line
					writer.WriteLine ("<br />");
				}

				// write HTML footer
				writer.WriteLine ("</span>");
				writer.WriteLine ();
				writer.WriteLine ("</body>");
				writer.WriteLine ("</html>");

				writer.Flush ();
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}

		/// <summary>
		/// Saves the terminal screen to an image.
		/// </summary>
		/// <param name="output">Stream to save data to.</param>
		/// <param name="source">The font used to draw the image.</param>
		/// <param name="imageFormat">An image format to use to show data.</param>
		[System.Security.SecuritySafeCritical]
		private void SaveToImageStream (Stream output, TerminalFont source, System.Drawing.Imaging.ImageFormat imageFormat)
		{
			using (Bitmap image = GetScreenImage (source)) {
				image.Save (output, imageFormat);
			}
		}

		/// <summary>
		/// Saves the screen to a stream.
		/// </summary>
		/// <param name="output">A destination stream.</param>
		/// <param name="format">A capture format.</param>
		/// <param name="options">Terminal capture options</param>
		/// <param name="font">A font used when drawing an image</param>
		/// <param name="source">The screen to save.</param>
		[System.Security.SecuritySafeCritical]
		public void SaveToStream (Stream output, TerminalCaptureFormat format, TerminalCaptureOptions options,
			TerminalFont font, NLB source)
		{
			bool isMyLock = false;
			object cSync = null;
			try {
				Monitor.Enter (cSync = this.sync, ref isMyLock);

				if (output == null)
					throw new ArgumentNullException ("output");

				if (this.lockState >= 0)
					throw new TerminalException (TerminalExceptionStatus.ProcessingError, "Cannot perform the operation because the screen buffer is locked.");

				// pick up buffer
				TerminalCell[] screen;
				switch (source) {
					case NLB.A: screen = this.cells; break;
					case NLB.B: screen = this.alternateCells; break;
					default: throw HKB.WC ("buffer", source, "Argument is out of range of valid values.");
				}

				// hide cursor unless requested otherwise
				this.shadowCursorShown = this.isCursorShown;

				try {
					// The cursor is hidden unless DoNotHideCursor is given. Only the image formats
					// draw it.
					if ((options & TerminalCaptureOptions.DoNotHideCursor) == 0)
						this.isCursorShown = false;

					bool includeHistory = (options & TerminalCaptureOptions.SaveHistory) != 0;

					switch (format) {
						case TerminalCaptureFormat.Html:
							SaveToHtmlStream (output, screen, includeHistory);
							break;

						case TerminalCaptureFormat.Text:
							SaveToStringStream (output, screen, includeHistory);
							break;

						case TerminalCaptureFormat.Ansi:
							bool addHeader = (options & TerminalCaptureOptions.SaveTerminalResolution) != 0;
							SaveToAnsiStream (output, screen, includeHistory, addHeader);
							break;

						// fill imaging format
						case TerminalCaptureFormat.Gif:
							SaveToImageStream (output, font, System.Drawing.Imaging.ImageFormat.Gif);
							break;
						case TerminalCaptureFormat.Png:
							SaveToImageStream (output, font, System.Drawing.Imaging.ImageFormat.Png);
							break;
						case TerminalCaptureFormat.Bmp:
							SaveToImageStream (output, font, System.Drawing.Imaging.ImageFormat.Bmp);
							break;
						case TerminalCaptureFormat.Jpeg:
							SaveToImageStream (output, font, System.Drawing.Imaging.ImageFormat.Jpeg);
							break;
						case TerminalCaptureFormat.Tiff:
							SaveToImageStream (output, font, System.Drawing.Imaging.ImageFormat.Tiff);
							break;

						default:
							throw HKB.WC ("format", format, "Unknown capture format.");
					}
				}
				finally {
					// restore cursor
					this.isCursorShown = this.shadowCursorShown;
				}
			}
			finally { if (isMyLock) Monitor.Exit (cSync); }
		}
	}
}
