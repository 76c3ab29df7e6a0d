/*
 * Defines the change-registration job, also reachable as ChangeRegistration, which alters the
 * connect parameters of an existing repository registration. Its mandatory and optional argument
 * lists start as small fixed arrays that ArgumentsHelper extends with the database catalog
 * arguments. Execution hands the job to RegistrationWorker and stores what it returns.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Help;
using SolviTix.Repository.AdminTools.Jobs.Repository;

namespace SolviTix.Repository.AdminTools.Jobs
{
	internal class RegistrationChangeJob : Job
	{
        public new static readonly JobId ID = JobId.Create("change-registration");

        private static readonly string[] altNames = new[]
                                                    {
                                                        "ChangeRegistration",
                                                    };

        protected override IEnumerable<string> AlternateNames
        {
            get { return altNames; }
        }

        /// <summary>
        /// Rebuilt on each read. The repository name is the only job-specific requirement, and
        /// DBCatalogMandatoryArgs adds the database catalog arguments to it.
        /// </summary>
        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                var retval = new[]
                                 {
                                     RepositoryNameArg.ID,
                                 };
                
                return new ArgumentsHelper(this).DBCatalogMandatoryArgs(retval);
            }
        }
        /// <summary>
        /// All source-related arguments are optional here. SourceNameArg's help says it is needed
        /// only with certain scopes.
        /// </summary>
        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                var retval = new[]
                                 {
                                     AllUsersArg.ID,
                                     SourceScopeArg.ID,
                                     SourceNameArg.ID,
                                     SourceDescriptionArg.ID,
                                     SourceUriArg.ID,
                                     SourceAdminUserArg.ID,
                                     SourceAdminPasswordArg.ID,
                                 };

                return new ArgumentsHelper(this).DBCatalogOptionalArgs(retval);
            }
        }

        public override string HelpDescription
        {
            get { return "Changes the connect parameters of an existing repository registration."; }
        }

        public override GroupId Group
        {
            get { return KnownGroups.Registration; }
        }
        
        /// <summary>
        /// The worker receives this job, and whatever ProceedRegistration returns becomes the job's
        /// Result. The two flags are passed as false, then true.
        /// </summary>
        protected override void DoExecute()
        {
			var worker = new RegistrationWorker(this);
			Result = worker.ProceedRegistration(false, true);
        }
	}
}
