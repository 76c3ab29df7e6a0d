/*
 * Reports whether the machine configuration holds a link whose configured source equals the given
 * text, ignoring case, and turns the answer into a success or failure result. The help adds the
 * two error levels. The only required argument is LinkSourceArg.
 */
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;
using AlnoLix.Tools.Configuration;
using ZalneZa.Common.CommandLine.Help;

namespace SolviTix.Repository.AdminTools.Jobs
{
    /// <summary>
    /// Checks whether a link with given source exists
    /// </summary>
    internal class RepositoryLinkExistsJob : Job
    {
        #region public

        public static readonly JobId ID = JobId.Create("link-exists");

        public override string HelpDescription
        {
            get { return "Checks for existing named dependency."; }
        }
        #endregion
        #region protected

        protected override IEnumerable<string> AlternateNames
        {
            get { return altNames; }
        }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get { return mandatoryArgs; }
        }

        public override GroupId Group { get { return KnownGroups.Link; } }

        protected override void DoExecute()
        {
            string source = GetValue(LinkSourceArg.ID);
            IRepositoryConfiguration configuration = DWCoreConfiguration.Singleton.MachineConfiguration;
            Links links = configuration.Links;
            // The comparison ignores case, so "Archive" matches a stored "ARCHIVE"; Any stops at
            // the first matching link.
            bool found = links.Any(link => string.Compare(link.Configuration.Source, source, true) == 0);
            if (found)
            {
                Result = new SuccessResult("Link specified by source '{0}' has been found", source);
            }
            else
            {
                // The message repeats the source as the user gave it, not as it is stored.
                Result = new FailureResult("Link specified by source '{0}' doesn't exist", source);
            }
        }

        /// <inheritdoc/>
        public override void WriteHelp(HelpContext ctx)
        {
            // Base help comes first, then a paragraph with the error levels.
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            using (ctx.Text.AppendPara("Error Level:"))
            {
                // 0 pairs with the SuccessResult branch and 1 with the FailureResult branch.
                ctx.Text.AppendLine("0: link has been found");
                ctx.Text.AppendLine("1: link doesn't exist");
            }
        }
        #endregion
        #region private

        /// <summary>
        /// Extra names accepted for this job besides its id.
        /// </summary>
        private static readonly string[] altNames = new[] 
            { "is-link", "ExistsLink", "IsLink" };

        /// <summary>
        /// One shared static array backs MandatoryArgs for every instance.
        /// </summary>
        private static readonly ArgId[] mandatoryArgs = new[] { LinkSourceArg.ID };

        #endregion
    }
}
