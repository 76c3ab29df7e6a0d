/*
 * Declares the dba-oledb-provider argument with long name dbaoledbprovider. It overrides no value
 * check, so any provider text passes at this level. Its help output keeps the base help and adds a
 * block of example settings.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Help;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    /// <summary>
    /// Argument definiton DBAOleDbProviderArg
    /// </summary>
    internal class DBAOleDbProviderArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("dba-oledb-provider");

        private static readonly string[] longNames = new[] { "dbaoledbprovider" };

        protected override System.Collections.Generic.IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            // The outer paragraph separates the examples from the base help. Each example line is
            // the argument's id string, an equals sign and a provider name. The block ends with a
            // line holding an ellipsis.
            using (ctx.Text.AppendPara())
            {
                using (ctx.Text.AppendPara("Example:"))
                {
                    ctx.Text.AppendLine("{0}=Microsoft.Jet.OLEDB", Id.AsString);
                    ctx.Text.AppendLine("{0}=MSOLAP", Id.AsString);
                    ctx.Text.AppendLine("{0}=OraOLEDB.Oracle", Id.AsString);
                    ctx.Text.AppendLine("{0}=SQLNCLI10", Id.AsString);
                    ctx.Text.AppendLine("...");
                }
            }
        }
    }
}
