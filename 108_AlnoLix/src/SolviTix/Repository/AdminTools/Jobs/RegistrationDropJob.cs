/*
 * Deletes one named repository registration from the machine configuration and saves the change.
 * It reports success, or failure when no registration has that name. The name comes from the one
 * required argument, RepositoryNameArg.
 */
using System.Collections.Generic;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using AlnoLix.Tools.Configuration;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Help;

namespace SolviTix.Repository.AdminTools.Jobs
{
    /// <summary>
    /// Removes given repository from list of registrations
    /// </summary>
    internal class RegistrationDropJob : Job
    {
        #region public

        public static readonly JobId ID = JobId.Create("drop-registration");

        public override string HelpDescription
        {
            get { return "Deletes repository registration."; }
        }

        #endregion
        #region protected


        /// <summary>
        /// Besides its id, the job also answers to these spellings.
        /// </summary>
        protected override IEnumerable<string> AlternateNames
        {
            get { return altNames; }
        }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                yield return RepositoryNameArg.ID;
            }
        }

        public override GroupId Group { get { return KnownGroups.Registration; } }

        /// <inheritdoc/>
        protected override void DoExecute()
        {
            // The repository name exactly as given; the registrations are looked up by it.
            string arg = GetValue(RepositoryNameArg.ID);
            IRepositoryConfiguration configuration = DWCoreConfiguration.Singleton.MachineConfiguration;
            // The branch below treats a null lookup result as "no such registration".
            IRepositoryRegistration registration = configuration.Registrations[arg];
            if (registration != null)
            {
                // Save runs only after an actual removal, so an unknown name leaves the stored
                // configuration untouched.
                configuration.Registrations.Remove(arg);
                configuration.Save();
                Result = new SuccessResult("Repository registration '{0}' has been dropped", arg);
            }
            else
            {
                Result = new FailureResult("There is no such a repository registration: '{0}'", arg);
            }
        }
        #endregion
        #region private

        /// <summary>
        /// Alternate spellings, including the "remove" forms, that select this same job.
        /// </summary>
        private static readonly string[] altNames = new[] { 
            "DropRegistration",
            "remove-registration",
            "RemoveRegistration"
        };

        #endregion
    }
}
