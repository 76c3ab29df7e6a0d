using System.Collections.Generic;
using System.Linq;

using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Logging;
using QuateTo.Tools.CliTools.Registry;

namespace QuateTo.Tools.CliTools.Arguments.Logging
{
    /// <summary>
    /// Argument for the log level.
    /// </summary>
    /// <seealso cref="ListArgument" />
    /// <seealso cref="ILogArgument" />
    internal class LogLevelArg : ListArgument, ILogArgument
    {
        /// <summary>
        /// Argument identifier.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("LogLevel");

        /// <summary>
        /// Argument long format(s).
        /// </summary>
        private static readonly string[] longNames = new string[] { "log-level", "loglevel" };

        /// <summary>
        /// Supported values.
        /// </summary>
        private static readonly IListItem[] supportedValues = new LogListItem[]
        {
            new LogListItem("None", Level.None),
            new LogListItem("Debug", Level.Debug),
            new LogListItem("Info", Level.Info),
            new LogListItem("Warn", Level.Warn),
            new LogListItem("Error", Level.Error)
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="LogLevelArg"/> class.
        /// </summary>
        public LogLevelArg()
            : base(new LogLevelUniverse(), new SingleSelection())
        {
        }

        /// <summary>
        /// Gets the argument identifier.
        /// </summary>
        public override ArgId Id
        {
            get
            {
                // ID is static and shared by all instances.
                return ID;
            }
        }

        /// <summary>
        /// Gets the long name(s).
        /// </summary>
        protected override IEnumerable<string> LongNames
        {
            get
            {
                // Both spellings are accepted and mean the same argument.
                return longNames;
            }
        }

        /// <summary>
        /// Gets the log level specified.
        /// </summary>
        private Level Level
        {
            get
            {
                // The cast holds because the universe contains only LogListItem entries and the
                // selection is single.
                Level level = this.Item<LogListItem>().Level;
                return level;
            }
        }

        /// <summary>
        /// Setups the specified settings.
        /// </summary>
        /// <param name="settings">The settings.</param>
        public void Setup(Settings settings)
        {
            // Overwrites whatever level the settings held with the level chosen on the command
            // line.
            settings.Level = this.Level;
        }

        /// <summary>
        /// Writes the help.
        /// </summary>
        /// <param name="hb">The help builder.</param>
        public override void WriteHelp(HelpBuilder hb)
        {
            // Base help is written first, then a paragraph listing the accepted values.
            base.WriteHelp(hb);

            using (hb.AppendPara())
            {
                // Names are listed in the order of supportedValues: None, Debug, Info, Warn,
                // Error.
                hb.AppendLine("One of {0}", HelpBuilder.GetStringList(supportedValues.Select(item => item.Name), false));
                // This line only prints Level.Info. Nothing in this class applies it as a value.
                hb.AppendLine("Default: {0}", Level.Info);
            }
        }

        /// <summary>
        /// Universe for supported log levels.
        /// </summary>
        /// <seealso cref="ListArgument.ClosedUniverse" />
        private sealed class LogLevelUniverse : ListArgument.ClosedUniverse
        {
            /// <summary>
            /// Gets the items that are supported by this argument.
            /// </summary>
            protected override IEnumerable<IListItem> Universe
            {
                get
                {
                    // The same static array feeds both this universe and the help listing, so
                    // adding a level there updates both.
                    return supportedValues;
                }
            }
        }

        /// <summary>
        /// List item used for automated help generation.
        /// </summary>
        /// <seealso cref="ListArgument.ListItem" />
        private sealed class LogListItem : ListItem
        {
            /// <summary>
            /// The log level to associate with this item.
            /// </summary>
            private readonly Level level;

            /// <summary>
            /// Initializes a new instance of the <see cref="LogListItem"/> class.
            /// </summary>
            /// <param name="name">The name.</param>
            /// <param name="level">The level.</param>
            public LogListItem(string name, Level level)
                : base(name, true)
            {
                this.level = level;
            }

            /// <summary>
            /// Gets the log level associated with this item.
            /// </summary>
            public Level Level
            {
                get { return this.level; }
            }
        }
    }
}
