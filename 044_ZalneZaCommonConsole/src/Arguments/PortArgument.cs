/*
 * Abstract integer argument for network ports. It validates values through
 * ArgumentValueValidator.IsServerPortValid and replaces all inherited help notes with one range
 * note.
 */
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using System;

namespace ZalneZa.Common.Console.Arguments
{
    /// <summary>
    /// Represents network port argument
    /// </summary>
    public abstract class PortArgument : IntegerArgument
    {
        protected override bool IsValueValid(string v)
        {
            return ArgumentValueValidator.IsServerPortValid(v);
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            // Clear removes every note added by the base calls, including "Accepts integer value"
            // from IntegerArgument, so only the range note below remains.
            argdoc.Notes.Clear();
            argdoc.Notes.Add(new HighlightUnit("Available values: "), new TextUnit("integer value in range [0;65535]"));
        }
    }
}
