/*
 * Adds a repository registration as a console job. Its mandatory and optional argument lists come
 * from ArgumentsHelper's database-catalog sets. The repository name is added as mandatory, and the
 * scope, source, all-users and source administrator options are added as optional. DoExecute hands
 * all the work to RegistrationWorker and stores whatever result that worker returns.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Help;
using SolviTix.Repository.AdminTools.Jobs.Repository;

namespace SolviTix.Repository.AdminTools.Jobs
{
    /// <summary>
    /// Provides registration of a repository.
    /// </summary>
    internal class RegistrationAddJob : Job
    {
        #region Fields

        public static readonly JobId ID = JobId.Create("add-registration");

        private static readonly string[] altNames = {"AddRegistration"};

        #endregion Fields

        #region Protected Properties

        #region AlternateNames

        protected override System.Collections.Generic.IEnumerable<string> AlternateNames
        {
            get { return altNames; }
        }

        #endregion AlternateNames

        #region MandatoryArgs

        protected override System.Collections.Generic.IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                // A new ArgumentsHelper is built on every read of this property. The repository
                // name id is passed in to be combined with the catalog arguments that the helper
                // supplies.
                return
                    new ArgumentsHelper(this).DBCatalogMandatoryArgs(new[] { RepositoryNameArg.ID });
            }
        }

        #endregion MandatoryArgs

        #region OptionalArgs

        protected override System.Collections.Generic.IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                // Built the same way as the mandatory list, with the registration-specific
                // optional ids handed to DBCatalogOptionalArgs.
                return
                        new ArgumentsHelper(this).DBCatalogOptionalArgs(
                            new[] { AllUsersArg.ID, SourceScopeArg.ID, SourceNameArg.ID, SourceDescriptionArg.ID, 
                                    SourceUriArg.ID, SourceAdminUserArg.ID, SourceAdminPasswordArg.ID });
            }
        }

        #endregion OptionalArgs

        #region HelpDescription

        /// <summary>
        /// Description of what this job (command) does.
        /// </summary>
        public override string HelpDescription
        {
            get { return "Adds repository registration if not already available."; }
        }

        #endregion HelpDescription

        #region Group

        /// <summary>
        /// Group identifies this command. This identifier is displayed in the help.
        /// </summary>
        public override GroupId Group
        {
            get { return KnownGroups.Registration; }
        }

        #endregion Group

        #endregion Properties

        #region Protected Methods

        protected override void DoExecute()
        {
            var wrk = new RegistrationWorker(this);
            // The two boolean flags are passed straight to ProceedRegistration, which decides what
            // they do. This job adds no handling of its own around the returned result.
            Result = wrk.ProceedRegistration(true, false);
        }

        #endregion Methods
    }
}
