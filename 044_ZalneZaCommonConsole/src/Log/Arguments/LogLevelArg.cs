using System.Collections.Generic;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Log.Internal;

namespace ZalneZa.Common.Console.Log.Arguments
{
    /// <summary>
    /// The level of logging (one of <see cref="LogLevel"/>); a program hands it on to its own log.
    /// </summary>
    public class LogLevelArg : EnumArgument<LogLevel>, ILogArgument
    {
        public static readonly ArgId ID = ArgId.Create("log-level");

        private static readonly string[] longNames = { "loglevel" };

        public LogLevelArg()
            : base(SelectionType.Single)
        {
        }

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// The console log's own level when none is given.
        /// </summary>
        protected override string DefaultValue
        {
            get { return LogLevel.Info.ToString(); }
        }

        public override string HelpDescription
        {
            get { return "Level of logging"; }
        }

        void ILogArgument.Setup(Settings settings)
        {
            settings.Level = FirstItem;
        }
    }
}
