/*
 * Adds a repository registration or changes an existing one, under the job name
 * add-change-registration. The repository name and the catalog arguments supplied by
 * ArgumentsHelper are mandatory. The all-users flag and the source scope, name, description, URI,
 * admin user and password are optional. The work itself is handed to RegistrationWorker.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Help;
using SolviTix.Repository.AdminTools.Jobs.Repository;
using System;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class RegistrationAddChangeJob : Job
    {
        public static readonly JobId ID = JobId.Create("add-change-registration");

        private static readonly String[] altNames = {"AddChangeRegistration", "add-or-change-Registration"};

        protected override IEnumerable<String> AlternateNames {
            get { return altNames; }
        }

        /// <summary>
        /// Built anew on each read: the repository name id plus whatever catalog arguments the
        /// helper adds. Nothing is cached here, unlike in DatabaseAttachJob.
        /// </summary>
        protected override IEnumerable<ArgId> MandatoryArgs {
            get
            {
                var argsFirst = new[]
                    {
                        RepositoryNameArg.ID
                    };
                return new ArgumentsHelper(this).DBCatalogMandatoryArgs(argsFirst);
            }
        }

        protected override IEnumerable<ArgId> OptionalArgs {
            get
            {
                // The all-users flag and the six source properties are passed to the helper along
                // with its optional catalog arguments.
                var argsFirst = new[]
                    {
                        AllUsersArg.ID,
                        SourceScopeArg.ID, SourceNameArg.ID, SourceDescriptionArg.ID, SourceUriArg.ID, 
                        SourceAdminUserArg.ID, SourceAdminPasswordArg.ID
                    };
                return new ArgumentsHelper(this).DBCatalogOptionalArgs(argsFirst);
            }
        }

        public override String HelpDescription {
            get { return "Adds repository registration or changes existing."; }
        }

        public override GroupId Group {
            get { return KnownGroups.Registration; }
        }

        /// <summary>
        /// addOnly: false and changeOnly: false leave both switches off, so the registration worker
        /// adds a missing registration and changes an existing one.
        /// </summary>
        protected override void DoExecute()
        {
            var worker = new RegistrationWorker(this);

            // Whatever the worker returns becomes the job result. No exception handling is done
            // here, so anything thrown by the worker leaves this method.
            Result = worker.ProceedRegistration(addOnly: false, changeOnly: false);
        }
    }
}
