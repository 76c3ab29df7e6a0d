/*
 * Defines the command-line argument that chooses where log entries go: Console, DebugOut or File.
 * The three choices are a fixed, shared set of list items. Each item knows its name and how to
 * build its writer. After parsing, Setup walks the selected items and adds one new writer per item
 * to the Settings. WriteHelp prints the allowed names and the defaults taken from
 * Settings.DefaultWriters.
 */
#region NameSpaces

using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Help;
using QuateTo.Tools.CliTools.Logging;
using QuateTo.Tools.CliTools.Logging.Writers;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace QuateTo.Tools.CliTools.Arguments.Logging
{
    class LogWriterArg : ListArgument, ILogArgument
    {
        #region static Constants

        /// <summary>
        /// This flag is passed with the name to every writer item's ListItem base, so all three
        /// names are set up the same way.
        /// </summary>
        private const bool CmpIgnoreCase = true;

        private const string WriterConsole  = "Console";
        private const string WriterDebugOut = "DebugOut";
        private const string WriterFile     = "File";

        #endregion
        #region static Fields

        /// <summary>
        /// A single shared identity for this argument, returned by Id on every instance.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("LogWriter");

        /// <summary>
        /// Both spellings name the same argument, with and without the hyphen.
        /// </summary>
        private static readonly string[] longNames =
        {
            "log-writer",
            "logwriter"
        };

        /// <summary>
        /// One instance of each item, shared by every LogWriterArg and used both as the universe
        /// and as the help list. The items keep no state, so sharing them is harmless, and any new
        /// writer needs an entry here to be selectable.
        /// </summary>
        private static readonly IEnumerable<ListItem> supportedValues =
            new LogWriterItem[]
            {
                new ConsoleWriterItem(),
                new DebugOutputWriterItem(),
                new FileWriterItem()
            };

        #endregion
        #region constructors

        /// <summary>
        /// The closed universe limits the values to supportedValues, and MultiSelection is the
        /// selection strategy handed to the base list argument.
        /// </summary>
        public LogWriterArg() : base(new LogWriterUniverse(), new MultiSelection()) { }

        #endregion

        #region class LogWriterItem

        /// <summary>
        /// Each subclass ties one name to a factory method, so Setup can turn a selected name into
        /// a writer without a switch.
        /// </summary>
        private abstract class LogWriterItem : ListItem
        {
            #region abstract methods

            /// <summary>
            /// Called once per Setup call for each selected item, and it returns a new writer each
            /// time.
            /// </summary>
            public abstract ILogWriter CreateWriter(Settings settings);

            #endregion
            #region constructors

            protected LogWriterItem(string name) : base(name, CmpIgnoreCase) { }

            #endregion
        }

        #endregion
        #region class LogWriterUniverse

        private class LogWriterUniverse : ClosedUniverse
        {
            #region protected properties

            protected override IEnumerable<IListItem> Universe { get { return supportedValues; } }

            #endregion
            #region constructors

            public LogWriterUniverse() { }

            #endregion
        }

        #endregion
        #region class ConsoleWriterItem

        private class ConsoleWriterItem : LogWriterItem
        {
            #region constructors

            public ConsoleWriterItem() : base(WriterConsole) { }

            #endregion
            #region main methods

            public override ILogWriter CreateWriter(Settings settings)
            {
                return new ConsoleWriter();
            }

            #endregion
        }

        #endregion
        #region class DebugOutputWriterItem

        private class DebugOutputWriterItem : LogWriterItem
        {
            #region constructors

            public DebugOutputWriterItem() : base(WriterDebugOut) { }

            #endregion
            #region main methods

            public override ILogWriter CreateWriter(Settings settings)
            {
                return new DebugOutputWriter();
            }

            #endregion
        }

        #endregion
        #region class FileWriterItem

        private class FileWriterItem : LogWriterItem
        {
            #region constructors

            public FileWriterItem() : base(WriterFile) { }

            #endregion
            #region main methods

            public override ILogWriter CreateWriter(Settings settings)
            {
                // Only the file writer is given the settings; the other two writers are built
                // without arguments.
                return new FileWriter(settings);
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Returns "LogWriter" ArgId.
        /// </summary>
        public override ArgId Id { get { return ID; } }

        /// <summary>
        /// Gets a collection of long names for this argument.
        /// </summary>
        protected override IEnumerable<string> LongNames { get { return longNames; } }

        /// <summary>
        /// Gets help description of this argument.
        /// </summary>
        public override string HelpDescription
        {
            get
            {
                return "Where to write/display log-entries";
            }
        }

        /// <summary>
        /// The foreach casts each selected item to LogWriterItem, which holds because the universe
        /// contains only such items. Calling Setup twice adds a second writer for each item.
        /// </summary>
        public void Setup(Settings settings)
        {
            foreach (LogWriterItem item in Items)
            {
                settings.AddWriter(item.CreateWriter(settings));
            }
        }

        /// <summary>
        /// Method to output the help of this argument to a console.
        /// </summary>
        public override void WriteHelp(HelpBuilder hb)
        {
            base.WriteHelp(hb);

            using (hb.AppendPara())
            {
                // The names listed here come from the same array the parser accepts, so the help
                // text cannot fall out of step with the parser.
                hb.AppendLine("One of {0}", HelpBuilder.GetStringList(from item in supportedValues select item.Name, false));
                hb.AppendLine("Default: {0}", HelpBuilder.GetStringList(Settings.DefaultWriters, false));
            }
        }
    }
}
