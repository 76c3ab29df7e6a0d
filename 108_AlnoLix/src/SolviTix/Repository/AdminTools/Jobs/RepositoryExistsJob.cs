/*
 * Reports whether a repository with the given name is registered on this machine and turns the
 * answer into a success or failure result. Its help documents the two error levels. Only the
 * registration list of the machine configuration is consulted; no connection to the database is
 * made.
 */
using System.Collections.Generic;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using AlnoLix.Tools.Configuration;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools.Arguments.DMDB;
using ZalneZa.Common.ConsoleTools.Arguments.Other;
using SolviTix.Repository.AdminTools.Help;
using ZalneZa.Common.CommandLine.Help;

namespace SolviTix.Repository.AdminTools.Jobs
{
    /// <summary>
    /// Checks if repository exists or not
    /// </summary>
    internal class RepositoryExistsJob : Job
    {
        #region public

        public static readonly JobId ID = JobId.Create("exists-repository");

        public override string HelpDescription
        {
            get { return "Checks whether repository exists or not."; }
        }

        #endregion
        #region protected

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
      
        public override GroupId Group { get { return KnownGroups.Repository; } }
        
        protected override void DoExecute()
        {
            string repositoryName = GetValue(RepositoryNameArg.ID);
            var machineConfiguration = DWCoreConfiguration.Singleton.GetMachineConfiguration();
            // Registrations[name] is the same lookup that RegistrationDropJob performs before it
            // removes an entry.
            var registration = machineConfiguration.Registrations[repositoryName];
            if (registration != null)
            {
                Result = new SuccessResult("Repository {0} exists.", repositoryName);
            }
            else
            {
                Result = new FailureResult("Repository {0} does NOT exist.", repositoryName);
            }
        }

        /// <inheritdoc/>
        public override void WriteHelp(HelpContext ctx)
        {
            // Base help comes first; the extra paragraph then lists the error levels.
            base.WriteHelp(ctx);
            using (ctx.Text.AppendPara())
            using (ctx.Text.AppendPara("Error Level:"))
            {
                // Level 0 pairs with the SuccessResult branch of DoExecute and level 1 with the
                // FailureResult branch.
                ctx.Text.AppendLine("0: repository has been found");
                ctx.Text.AppendLine("1: repository doesn't exist");
            }
        }

        #endregion
        #region private

        /// <summary>
        /// Extra names accepted for this job besides its id, including the short "is-repository".
        /// </summary>
        private static readonly string[] altNames = new[] { 
            "is-repository",
            "ExistsRepository",
            "IsRepository"
        };

        #endregion
    }
}
