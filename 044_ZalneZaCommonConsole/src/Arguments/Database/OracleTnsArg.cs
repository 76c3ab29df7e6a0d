/*
 * Defines the tns argument, a local Oracle Net name that must not be null, empty or whitespace.
 * Its help adds a note that it replaces the sid and server arguments, and then the Oracle-only
 * note.
 */
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Console.Help.Utils;

namespace ZalneZa.Common.Console.Arguments.Database
{
    public class OracleTnsArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("tns");

        public override string HelpDescription
        {
            get
            {
                return string.Format("Local Oracle Net name");
            }
        }

        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            base.DoBuildHelp(argdoc);

            // This matches DatabaseActionsDescriptorFactory.Oracle, which skips server, port and
            // sid whenever tns is present.
            argdoc.Notes.Add(new TextUnit[]
            {
                new TextUnit("replaces "),
                new ArgUnit(OracleSidArg.ID),
                new TextUnit(" and "),
                new ArgUnit(DbServerArg.ID)
            });
            
            KnownNotes.SpecificProviderOnly(argdoc.Notes, DbProviderArg.ProviderType.Oracle);
        }
    }
}
