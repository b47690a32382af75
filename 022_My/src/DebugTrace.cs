/*
 * Calls to Log are removed unless DEBUG is defined; the body is empty.
 */
using System.Diagnostics;

internal sealed class DebugTrace
{
    [Conditional("DEBUG")]
    public static void Log(string message)
    {
    }
}
