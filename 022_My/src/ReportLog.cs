/*
 * Appends each message, prefixed with a 12-hour timestamp and a pipe, to Log.txt in the
 * application's base directory and echoes the same line to the console. It also prints progress
 * lines to the console only.
 */
using System;
using Microsoft.VisualBasic;

public sealed class ReportLog
{
public ReportLog()
{
}
public static void LogMessage(string Val)
{
	string getDirName = AppDomain.CurrentDomain.BaseDirectory + "\\Log.txt";
	// The true argument appends, so the file keeps growing across runs and is created if absent.
	System.IO.StreamWriter OSW = new System.IO.StreamWriter(getDirName, true);
	OSW.Write(DateAndTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt") + "|" );
	OSW.WriteLine(Val);
	OSW.Flush();
	OSW.Close();
	System.Console.Write(DateAndTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt") + "|" );
	System.Console.WriteLine(Val);
}
public static void ReportProgress(string Val, long done, long total)
{
	// A zero or negative total skips the division and prints the fixed suffix instead of numbers.
	if (total > 0L) {
		// Conversion.Int truncates the percentage before rounding, so done 3 of total 8 gives
		// 37.5, then 37.
		int percent = checked((int)Math.Round(Conversion.Int((double)done / (double)total * 100d)));
		System.Console.WriteLine(StringTable.Get(-514702620) + Val + "|" + percent.ToString() + "|" + done.ToString() + "|" + total.ToString());
	} else {
		System.Console.WriteLine(StringTable.Get(-514702620) + Val + StringTable.Get(-514702595));
	}
}
}
