/*
 * Declares the DBA server argument, named dbaserver, which accepts any non-empty value. It extends
 * the standard help with two sample usages: a bare server name and a URL.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    internal class DBAServerArg : Argument
    {
        public new static readonly ArgId ID = ArgId.Create("dba-server");

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// Only null and the empty string are rejected, so a whitespace-only value passes here,
        /// unlike SIDArg.
        /// </summary>
        protected override bool IsValueValid(string v)
        {
            return !string.IsNullOrEmpty(v);
        }

        /// <summary>
        /// Base help is written first, then an example paragraph whose lines print the argument's
        /// own Id, so the samples stay correct if the ID text changes.
        /// </summary>
        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            {
                using (ctx.Text.AppendPara("Example:"))
                {
                    ctx.Text.AppendLine("{0}=mydbserver", Id.AsString);
                    ctx.Text.AppendLine("{0}=http://mydbserver/as2005/", Id.AsString);
                }
            }
        }

        private static readonly string[] longNames = new[]
                                                     {
                                                         "dbaserver"
                                                     };
    }
}
