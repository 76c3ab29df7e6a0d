/*
 * A job, selectable as "drop-link" or "DropLink", that removes the machine configuration link
 * whose source matches the mandatory link-source argument. It first removes the link's
 * enterprise-scope configuration, refreshes the machine configuration, looks the link up again,
 * and if it is still listed removes it and saves. The job always ends with a success result whose
 * message says whether a link was dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;
using AlnoLix.Tools.Configuration;

namespace SolviTix.Repository.AdminTools.Jobs
{
    // Drops existing linked dependency.
    internal class RepositoryLinkDropJob : Job
    {
        #region Constants

        public static readonly JobId ID = JobId.Create("drop-link");

        #endregion
        #region Fields

        private static readonly String[] altNames = { "DropLink" };

        #endregion
        #region Public properties

        protected override IEnumerable<String> AlternateNames { get { return altNames; } }

        protected override IEnumerable<ArgId> MandatoryArgs { get { return new[] { LinkSourceArg.ID }; } }

        public override String HelpDescription { get { return "Drops existing named dependency."; } }

        public override GroupId Group { get { return KnownGroups.Link; } }

        #endregion

        #region Execution methods

        protected override void DoExecute()
        {
            #region Locals

            String _linkSource = GetValue(LinkSourceArg.ID);

            #endregion
            #region Code

            IRepositoryConfiguration _configuration = DWCoreConfiguration.Singleton.MachineConfiguration;

            // String.Compare with ignoreCase set to true makes the match case-insensitive, so
            // "SRC" matches a link whose source is "src".
            Link _link = _configuration.Links.FirstOrDefault(lnk => String.Compare(lnk.Configuration.Source, _linkSource, true) == 0);
            if (_link != null)
            {
                if (_link.Configuration != null)
                {
                    DWCoreConfiguration.Singleton.RemoveConfiguration(ConfigurationScope.Enterprise, _link.Configuration.Source, false);
                }
                // The second lookup below runs against the refreshed configuration, not the state
                // read before the removal.
                _configuration.Refresh();
                _link = _configuration.Links.FirstOrDefault(lnk => String.Compare(lnk.Configuration.Source, _linkSource, true) == 0);
                // If the link no longer appears after the refresh, no message is set here and the
                // "does NOT exist" result below is used.
                if (_link != null)
                {
                    _configuration.Links.Remove(_link);
                    _configuration.Save();

                    Result = new SuccessResult("Link specified by source '{0}' has been dropped", _linkSource);
                }
            }

            // Result is still null unless the link was found both before and after the refresh.
            if (Result == null)
            {
                Result = new SuccessResult("Link specified by source '{0}' does NOT exist", _linkSource);
            }

            #endregion
        }

        #endregion
    }
}
