/*
 * Base for command-line arguments whose text value is read as an integer, adding an integer note
 * to the inherited help.
 */
using ZalneZa.Common.CommandLine.Help;

namespace ZalneZa.Common.CommandLine.Arguments
{
    public abstract class IntegerArgument : Argument
    {
        public int ValueInt
        {
            // Parsed on each read; int.Parse throws for non-numeric or out-of-range text such as
            // "12x".
            get { return int.Parse(Value); }
        }

        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            {
                ctx.Text.AppendLine("Expects integer value");
            }
        }

        public override object GetValue()
        {
            return ValueInt;
        }
    }
}
