using ZalneZa.Common.Console.Arguments;

namespace ZalneZa.Common.Console.ConsoleTools.Arguments
{
    /// <summary>
    /// Format of the help text.
    /// </summary>
    public enum HelpFormat
    {
        PlainText,
        Html,
        DorverenWiki
    }

    /// <summary>
    /// Where the help text is written.
    /// </summary>
    public enum HelpWriter
    {
        Console,
        File
    }

    public sealed class HelpFormatArg : EnumArgument<HelpFormat>
    {
        public static readonly ArgId ID = ArgId.Create("help-format");

        public HelpFormatArg()
            : base(SelectionType.Single)
        {
        }

        protected override string DefaultValue
        {
            get { return HelpFormat.PlainText.ToString(); }
        }

        public override string HelpDescription
        {
            get { return "Format of the help text"; }
        }
    }

    public sealed class HelpWriterArg : EnumArgument<HelpWriter>
    {
        public static readonly ArgId ID = ArgId.Create("help-writer");

        public HelpWriterArg()
            : base(SelectionType.Single)
        {
        }

        protected override string DefaultValue
        {
            get { return HelpWriter.Console.ToString(); }
        }

        public override string HelpDescription
        {
            get { return "Where the help text is written"; }
        }
    }

    public sealed class HelpOutputFileArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("help-file");

        public override string HelpDescription
        {
            get { return "File the help text is written to"; }
        }

        protected override bool IsValueValid(string v)
        {
            return ArgumentValueValidator.IsFilename(v);
        }
    }
}
