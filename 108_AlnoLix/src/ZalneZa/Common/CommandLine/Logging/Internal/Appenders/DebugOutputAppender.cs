/*
 * Log appender with the fixed id "DebugOutput" whose Write discards the text, so entries routed to
 * it produce no output.
 */
namespace ZalneZa.Common.CommandLine.Logging.Internal.Appenders
{
	internal class DebugOutputAppender : ILogAppender
	{
		#region ILogger Members

		public const string ID = "DebugOutput";

		public string Id { get { return ID; } }

		public void Write(string text)
		{
		}

		#endregion
	}
}
