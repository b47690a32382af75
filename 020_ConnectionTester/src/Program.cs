using System;

namespace ConnectionTester
{
    /// <summary>Console start: ConnectionTester.exe host DOMAIN\user password</summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine(@"Usage: ConnectionTester.exe host DOMAIN\user password");
                return 1;
            }
            ConsoleColor normal = Console.ForegroundColor;
            new ConnectionScanner((text, indent, color) =>
            {
                Console.ForegroundColor = color == "green" ? ConsoleColor.Green : color == "red" ? ConsoleColor.Red : color == "gray" ? ConsoleColor.Gray : normal;
                Console.WriteLine(new string('\t', indent) + text);
                Console.ForegroundColor = normal;
            }).scan(args[0], () => { }, args[1], args[2]);
            return 0;
        }
    }
}
