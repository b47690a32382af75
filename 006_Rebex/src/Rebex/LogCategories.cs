/*
 * String names of the categories used to label log entries.
 */
namespace Rebex
{
	internal class LogCategories
	{
		public const string Info = "Info";

		public const string Command = "Command";

		public const string Response = "Response";

		public const string Batch = "Batch";

		public const string Proxy = "Proxy";
	}
}
