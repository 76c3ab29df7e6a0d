/*
 * Defines the sid argument, whose help describes an Oracle system ID. Its value is valid only when
 * it is not null, empty or whitespace. Its help adds the standard Oracle-only provider note after
 * whatever the base help builds.
 */
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    public class OracleSidArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("sid");

        public override string HelpDescription
        {
            get
            {
                return "Oracle System ID. Used to uniquely identify a particular database on a system";
            }
        }

        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
        }
    }
}
