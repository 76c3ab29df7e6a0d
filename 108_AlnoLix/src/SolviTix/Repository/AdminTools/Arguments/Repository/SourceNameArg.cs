/*
 * Declares the source-name argument, named sourcename, which accepts any non-empty text. It adds a
 * help note about when the argument is needed.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class SourceNameArg : Argument
    {
        public new static readonly ArgId ID = ArgId.Create("source-name");

        private static readonly string[] longNames = new[]
                                                             {
                                                                 "sourcename",
                                                             };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// Null or empty fails, but whitespace-only text is accepted.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrEmpty(value);
        }

        /// <summary>
        /// The note prints the Service and Enterprise configuration scopes and SourceScopeArg's
        /// long name, so it follows those values if they change. The requirement it describes is
        /// not enforced in this class.
        /// </summary>
        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            {
                ctx.Text.AppendLine("Only required when {0} or {1} argument {2} is used", 
                                        AlnoLix.Tools.Configuration.ConfigurationScope.Service,
                                        AlnoLix.Tools.Configuration.ConfigurationScope.Enterprise,
                                        SourceScopeArg.LongName);
            }
        }
    }
}
