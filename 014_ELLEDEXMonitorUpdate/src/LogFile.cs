/*
 * Appends timestamped lines to a log file. Each Write opens the file in append mode, writes one
 * record and closes it again, so no handle stays open between calls. When keepLogInMemory is true,
 * records are joined with CRLF in memoryLog instead. With Enabled false, writing, opening and
 * closing all do nothing.
 */
using System;

namespace ELLEDEX.Monitor.Update
{
	public class LogFile
	{
		string memoryLog = "";
		bool keepLogInMemory;

		bool enabled = true;
		string fileName;
		System.IO.FileStream logFile;
		System.IO.StreamWriter towrite;

		public LogFile()
			: this("Untitled.log", false)
		{

		}

		public LogFile(string fileName)
			: this(fileName, false)
		{

		}

		/// <summary>
		/// replaceFile deletes any existing log so the file starts empty. A failed delete is
		/// ignored, and later writes then append to the old file.
		/// </summary>
		public LogFile(string fileName, bool replaceFile)
		{

			this.fileName = fileName;
			if (replaceFile)
			{
				DeteleLogFile();
			}
		}

		~LogFile()
		{
			if (!keepLogInMemory)
				CloseLogFile();
		}

		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}


		public void Write(string Message)
		{
			if (!enabled)
			{
				return;
			}

			if (keepLogInMemory)
			{
				WriteToMemory(Message);
			}
			else
			{
				WriteToFile(Message);
			}
		}

		/// <summary>
		/// Appends one record through a throwaway instance that does not replace the file.
		/// </summary>
		public static void WriteToFile(string fileName, string message)
		{
			LogFile log = new LogFile(fileName);
			log.Write(message);
		}

		private bool DeteleLogFile()
		{
			try
			{
				System.IO.File.Delete(fileName);
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// FileMode.Append creates the file when it is missing and writes at its end, and AutoFlush
		/// pushes each WriteLine to the stream. On failure both fields are reset to null, which
		/// makes WriteToFile skip the message.
		/// </summary>
		private bool OpenLogFile()
		{
			if (!enabled)
			{
				return false;
			}
			try
			{
				logFile = new System.IO.FileStream(fileName, System.IO.FileMode.Append, System.IO.FileAccess.Write);
				towrite = new System.IO.StreamWriter(logFile);
				towrite.AutoFlush = true;
			}
			catch
			{
				if (logFile != null)
				{
					logFile = null;
				}
				if (towrite != null)
				{
					towrite = null;
				}
				return false;
			}
			return true;
		}

		private bool CloseLogFile()
		{
			if (!enabled)
			{
				return false;
			}
			try
			{
				if (towrite != null)
				{
					towrite.Close();
				}
				if (logFile != null)
				{
					logFile.Close();
				}
			}
			catch
			{
				return false;
			}
			return true;
		}

		private void WriteToMemory(string Message)
		{
			if (!enabled)
			{
				return;
			}
			string logText = CreateLogRecord(Message);
			if (memoryLog.Length > 0)
			{
				memoryLog = memoryLog + "\r\n" + logText;
			}
			else
			{
				memoryLog = logText;
			}
		}

		private void WriteToFile(string Message)
		{
			if (!enabled)
			{
				return;
			}
			OpenLogFile();

			if (towrite == null)
			{
				return;
			}

			towrite.WriteLine(CreateLogRecord(Message));
			CloseLogFile();
		}

		/// <summary>
		/// A record is the culture's short date, a comma and space, then the padded clock time and
		/// a colon, e.g. "&lt;date&gt;, 09:05:03.007: Message".
		/// </summary>
		private string CreateLogRecord(string Message)
		{
			string logText = DateTime.Today.ToShortDateString() + ", " + GetCurrentTime() + ": ";
			logText += Message;

			return logText;
		}

		/// <summary>
		/// Builds HH:mm:ss.fff by hand, zero-padding each part. For example, 9 h 5 min 3 s 7 ms
		/// gives "09:05:03.007", with milliseconds padded to three digits.
		/// </summary>
		private string GetCurrentTime()
		{
			string currentTime = "";
			DateTime dateTime = DateTime.Now;
			if (dateTime.Hour < 10)
			{
				currentTime = currentTime + "0";
			}
			currentTime = currentTime + dateTime.Hour.ToString();
			if (dateTime.Minute < 10)
			{
				currentTime = currentTime + ":0" + dateTime.Minute.ToString();
			}
			else
			{
				currentTime = currentTime + ":" + dateTime.Minute.ToString();
			}
			if (dateTime.Second < 10)
			{
				currentTime = currentTime + ":0" + dateTime.Second.ToString();
			}
			else
			{
				currentTime = currentTime + ":" + dateTime.Second.ToString();
			}
			if (dateTime.Millisecond < 10)
			{
				currentTime = currentTime + ".00" + dateTime.Millisecond.ToString();
			}
			else if (dateTime.Millisecond < 100)
			{
				currentTime = currentTime + ".0" + dateTime.Millisecond.ToString();
			}
			else
			{
				currentTime = currentTime + "." + dateTime.Millisecond.ToString();
			}
			return currentTime;
		}

	}
}
