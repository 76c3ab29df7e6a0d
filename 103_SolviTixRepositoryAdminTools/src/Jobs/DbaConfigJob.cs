/*
 * Reconfigures one database alias in a repository project, connecting first and then finding the
 * project by name. It then finds the alias by exact name across all of the project's data sources.
 * A missing project or alias sets a failure result and returns before any transaction starts. Once
 * found, the change runs inside a repository transaction: an ODBC data source gets a
 * RelationalAliasConfigurator and any other gets a NonRelationalAliasConfigurator. The
 * configurator's Configure call runs before the commit. Any exception rolls the transaction back
 * and records a failure that names the alias.
 */
using ZalneZa.Common;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Repository.Metadata.Objects;
using SolviTix.Repository.AdminTools.Jobs.DbaConfig;
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Arguments.BIS;
using System;
using System.Collections.Generic;
namespace SolviTix.Repository.AdminTools.Jobs
{
    /// <summary>
    /// Configures a Database Alias in a specified Repository.
    /// </summary>
    internal class DbaConfigJob : RepositoryJob
    {
        #region PUBLIC INTERFACE (i.e. inherited members)

        /// <summary>Unique identification of the job.</summary>
        public static readonly JobId ID = JobId.Create("dba-config");

        #endregion PUBLIC INTERFACE (i.e. inherited members)


        #region PROTECTED - Actual implementation of the job

        /// <see cref="RepositoryJobBase.MandatoryArgs"/>
        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                // The project and alias names are both required because ExecuteJob looks up the
                // project first and FindAlias then matches the alias name inside it.
                return new ArgId[] { ProjectArg.ID,
                                     DBANameArg.ID};
            }
        }

        /// <summary>
        /// The list of Optional Arguments for the Database Alias configuration job.
        /// </summary>
        /// <see cref="ConnectionJob.OptionalArgs"/>
        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                // All the alias and BIS settings are optional here; reading them is left to the
                // configurator chosen in ExecuteJob, which is given this job as its first
                // argument.
                return new ArgId[] { DBANewNameArg.ID,
                                     DBADescriptionArg.ID,
                                     DBADatabaseProviderTypeArg.ID,
                                     DBAServerArg.ID,
                                     DBADatabaseArg.ID,
                                     DBAAuthArg.ID,
                                     DBAAuthUserArg.ID,
                                     DBAAuthPasswordArg.ID,
                                     DBAAutoConnectArg.ID,
                                     DBARelationalDriverArg.ID,
                                     DBAOdbcDsnArg.ID,
                                     DBACustomConnStringArg.ID,
                                     DBAOleDbProviderArg.ID,
                                     BisTenantArg.ID,
                                     BisUserArg.ID,
                                     BisPasswordArg.ID,
                                     BisPortArg.ID,
                                     BisLdapServerArg.ID,
                                     BisLdapPortArg.ID,
                                     BisCasServerArg.ID,
                                     BisCasPortArg.ID
                };
            }
        }

        /// <see cref="ConsoleJob.HelpDescription"/>
        public override string HelpDescription
        {
            get
            {
                return "Adjusts the Database Aliases in a given Repository";
            }
        }

        /// <see cref="ConnectionJob.ExecuteJob"/>
        protected override void ExecuteJob()
        {
            // Get connection to a Repository
            var repo = Connect(this);

            string projectName = GetValue(ProjectArg.ID);
            // The project is checked first so that a missing project ends the job with its own
            // message before the indexer below is used; the repository name only feeds that
            // message and falls back to "<unknown>".
            if (!repo.Projects.ContainsName(projectName))
            {
                Result = new FailureResult(
                                   "Project '{0}' hasn't been found. (repository = '{1}')",
                                   projectName,
                                   GetValue(RepositoryNameArg.ID, "<unknown>"));
                return;
            }
            var project = repo.Projects[projectName];
            ProjectDataSource dataSource;
            ProjectAlias alias;
            //search over all data sources in the project for the requested alias
            if (!FindAlias(project, out dataSource, out alias))
            {
                Result = new FailureResult(
                                   "Alias '{0}' hasn't been found.",
                                   GetValue(DBANameArg.ID));
                return;
            }

            //found the requested alias

            try
            {
                // The transaction begins only after both lookups succeed, so the early returns
                // above leave nothing open to roll back.
                repo.BeginTransaction();

                AliasConfigurator aliasConfigurator;

                // Only a data source whose provider ID equals the ODBC ID counts as relational;
                // every other provider ID takes the non-relational path.
                if (IsRelationalProvider(dataSource)) //check what type of Provider we are using on the current Alias
                {
                    aliasConfigurator = new RelationalAliasConfigurator(this, dataSource, alias);
                }
                else
                {
                    aliasConfigurator = new NonRelationalAliasConfigurator(this, dataSource, alias);
                }

                // Configure runs before CommitTransaction, so an exception it throws skips the
                // commit and reaches the rollback in the catch block.
                aliasConfigurator.Configure();
                repo.CommitTransaction();
                Result = new SuccessResult(
                                  "Alias '{0}' was successfully updated",
                                  alias.Name);
            }
            catch (Exception ex)
            {
                // Any exception in the try block leads here, including one thrown by
                // CommitTransaction itself; alias is not null at this point because FindAlias
                // returned true.
                repo.RollbackTransaction();

                Result = new FailureResult(
                                   ex,
                                   "Failed to update alias '{0}'",
                                   alias.Name );
                                  
            }
        }

        #endregion PROTECTED - Actual implementation of the job

        #region PRIVATE - Internal utilities

        /// <summary>
        /// Locate the requested alias be name among all the sources in the project
        /// </summary>
        /// <param name="project">Project to search the alias in</param>
        /// <param name="dataSource">the data source containing the alias</param>
        /// <param name="alias">the requested alias</param>
        private bool FindAlias(Project project, out ProjectDataSource dataSource, out ProjectAlias alias)
        {
            // Both out parameters are cleared first, so a search with no match returns false with
            // both of them null.
            dataSource = null;
            alias = null;

            string relativeName = GetValue(DBANameArg.ID);
            foreach (ProjectDataSource dSrc in project.ProjectDataSources)
            {
                foreach (ProjectAlias a in dSrc.ProjectAliass)
                {
                    // Every alias that is visited is logged at debug level, up to and including
                    // the match, which shows which names were compared when a lookup fails.
                    Logger.Debug("Found alias: {0}", a.Name);
                    // string.Equals with no comparison argument is ordinal and case-sensitive, so
                    // an alias named "Sales" does not match a request for "sales"; only the first
                    // match is kept, and later aliases with the same name are ignored.
                    if (string.Equals(a.Name, relativeName))
                    {
                        dataSource = dSrc;
                        alias = a;

                        Logger.Debug("Requested alias found: {0}", relativeName);
                        // This break leaves only the inner loop over aliases; the alias check
                        // below is what stops the outer loop over data sources.
                        break;
                    }

                }

                if (alias != null)
                {
                    break;
                }
                
                
            }

            // A non-null alias is the only success signal, and dataSource was set in the same
            // step, so the two are always set together.
            return (alias != null);
        }
        #endregion PRIVATE - Internal utilities

        #region Statics
        private static readonly ObjectId RelationalProviderId = BusinessDatabaseProviderID.ODBC;

        private static bool IsRelationalProvider(ProjectDataSource dataSource)
        {
            // Relational is decided by ObjectId equality with the ODBC provider ID alone, not by
            // any connection settings on the alias.
            return dataSource.DatabaseProviderID.Equals(RelationalProviderId);
        }
        #endregion Statics
    }
}
