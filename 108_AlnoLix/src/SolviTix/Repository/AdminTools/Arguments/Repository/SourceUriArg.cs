/*
 * Defines the command-line argument that names a configuration source location. A value passes
 * validation when the shared validator accepts it as a URI or when it names a directory that
 * exists at validation time. Its help text says which form fits which configuration scope.
 */
using System.Collections.Generic;
using System.IO;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;
using AlnoLix.Tools.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    class SourceUriArg: Argument
    {
        public static readonly ArgId ID = ArgId.Create("source-uri");

        private static readonly string[] longNames = new[]{"sourceuri"};

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return longNames;
            }
        }

        public static string LongName
        {
            get
            {
                return longNames[0];
            }
        }

        /// <summary>
        /// Either check is enough, so an existing folder path is accepted whatever the URI
        /// validator says about it.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsUriValid(value) || Directory.Exists(value);
        }

        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            {
                ctx.Text.AppendLine("Only required when creating new {0} or {1} source", ConfigurationScope.Service, ConfigurationScope.Enterprise);
                ctx.Text.AppendLine("If {0} then value should be url-address of the service, e.g. http://example.com:8080", ConfigurationScope.Service);
                ctx.Text.AppendLine("If {0} then value should be configuration folder, e.g. \\\\computername\\configurationfolder or c:\\configurationfolder", ConfigurationScope.Enterprise);
            }
        }
    }
}
