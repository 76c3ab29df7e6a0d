/*
 * Integer command-line argument registered as log-rotate. Setup copies its parsed value into
 * Settings.Rotate, the number of log files to keep.
 */
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;
using ZalneZa.Common.CommandLine.Logging.Internal;

namespace ZalneZa.Common.CommandLine.Logging.Arguments
{
	internal class LogRotateArg : IntegerArgument, ILogArgument
	{
		public static readonly ArgId ID = ArgId.Create("log-rotate");

		public override string HelpDescription
		{
			get { return "How many files should be kept."; }
		}

		public void Setup(Settings settings)
		{
			settings.Rotate = ValueInt;
		}

		public override void WriteHelp(HelpContext ctx)
		{
			base.WriteHelp(ctx);
			using (ctx.Text.AppendPara())
			{
				// Prints a fixed 0 as the default instead of reading it from Settings.
				ctx.Text.AppendLine("Default: {0}", 0);
			}
		}
	}
}
