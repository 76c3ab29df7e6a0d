/*
 * Declares the sid argument, which accepts any value that is not null, empty or whitespace only.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class SIDArg : Argument
    {
        public new static readonly ArgId ID = ArgId.Create("sid");

        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
