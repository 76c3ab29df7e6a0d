/*
 * Declares the source-admin-user argument, whose value must pass the user-name validator.
 * RegistrationWorker reads it only when it creates a missing source in Service scope, and the
 * extra help line states that limit.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Help;
using AlnoLix.Tools.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    /// <summary>
    /// Argument definiton SourceAdminUserArg
    /// </summary>
    internal class SourceAdminUserArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("source-admin-user");

        private static readonly string[] longNames = new[] { "sourceadminuser" };
        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// Exposes the first long name, sourceadminuser, so failure messages in RegistrationWorker
        /// can name the argument as the user types it.
        /// </summary>
        public static string LongName
        {
            get { return longNames[0]; }
        }

        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsUserNameValid(value);
        }

        public override void WriteHelp(HelpContext ctx)
        {
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            {
                // ConfigurationScope.Service is formatted into the sentence, naming the one scope
                // whose source creation needs this value.
                ctx.Text.AppendLine("Only required when creating new {0} source", ConfigurationScope.Service);
            }
        }
    }
}
