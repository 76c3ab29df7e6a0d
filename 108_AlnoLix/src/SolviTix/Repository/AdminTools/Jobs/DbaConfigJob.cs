/*
 * Edits one database alias inside a named project of a repository. DoExecute connects and looks
 * the project up by the project argument. FindAlias then searches the project's data sources for
 * the first alias whose name equals the alias-name argument. When that alias is found, a
 * transaction opens and a relational or non-relational configurator, chosen by the data source's
 * provider id, does the work. The transaction commits on success and rolls back on any exception,
 * which becomes the failure result. A missing project or alias gives a failure result without
 * opening a transaction.
 */
using System;
using System.Collections.Generic;

using AlnoLix.Tree;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.BIS;
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;
using SolviTix.Repository.AdminTools.Jobs.DbaConfig;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class DbaConfigJob : RepositoryJob
    {
        #region Fields

        public static readonly JobId ID = JobId.Create("dba-config");

        private static readonly string[] AltNames = { "DbaConfig" };

        /// <summary>
        /// Only a data source whose DatabaseProviderID equals this fixed GUID is treated as
        /// relational. Every other provider id goes to the non-relational configurator.
        /// </summary>
        private static readonly Guid RelationalProviderId = new Guid("24124297-f06b-48e8-9bb5-e75cf894c77d");

        #endregion

        #region Protected Properties
        protected override System.Collections.Generic.IEnumerable<string> AlternateNames
        {
            get { return AltNames; }
        }

        /// <summary>
        /// Arguments listed see: dba.ini
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<ArgId> MandatorySpecificArgs
        {
            get
            {
                return new[] { ProjectArg.ID, 
                               DBANameArg.ID
                             };
            }
        }

        /// <summary>
        /// These ids are accepted alongside the mandatory project and alias name. None is required,
        /// and DoExecute reaches the configurator step whether or not any of them is given.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<ArgId> OptionalSpecificArgs
        {
            get
            {
                return new[] { 
                               DBANewNameArg.ID,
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

        /// <summary>
        /// Description of what this job (command) does.
        /// </summary>
        public override string HelpDescription
        {
            get { return "Adjusts the Database Aliases in a given Repository"; }
        }


        #endregion Properties

        #region Private Methods

        protected override void DoExecute()
        {
            Root repository = Connect(this);
            string projectName = GetValue(ProjectArg.ID);
            // ContainsName is tested first so that the indexer below is used only with a name
            // known to exist.
            if (repository.Projects.ContainsName(projectName))
            {
                Project prj = repository.Projects[projectName];
                ProjectDataSource source;
                ProjectAlias alias;
                if (FindAlias(prj, out source, out alias))
                {
                    try
                    {
                        // The transaction starts only after both the project and the alias are
                        // found, so a failed lookup never needs a rollback.
                        repository.BeginTransaction();
                        AliasConfigurator configurator;
                        if (IsRelationalProvider(source))
                        {
                            configurator = new RelationalAliasConfigurator(this, source, alias);
                        }
                        else
                        {
                            configurator = new NonRelationalAliasConfigurator(this, source, alias);
                        }
                        // An exception from Configure or from CommitTransaction lands in the
                        // catch. The catch rolls back and stores the exception in the failure
                        // result instead of rethrowing it.
                        configurator.Configure();
                        repository.CommitTransaction();
                        Result = new SuccessResult();
                    }
                    catch (Exception ex)
                    {
                        repository.RollbackTransaction();
                        Result = new FailureResult(ex);
                    }
                }
                else
                {
                    Result = new FailureResult(
                        "Alias '{0}' hasn't been found.",
                        GetValue(DBANameArg.ID)
                    );
                    return;
                }
            }
            else
            {
                // The server and database values fall back to "<unknown>" when those arguments
                // were not given, so this message can always be built.
                Result = new FailureResult(
                    "Project '{0}' hasn't been found. (server:{1}, database:{2})",
                    projectName,
                    GetValue(DBServerArg.ID, "<unknown>"),
                    GetValue(DBInitCatalogArg.ID, "<unknown>")
                );
            }
        }

        private bool FindAlias(Project project, out ProjectDataSource dataSource, out ProjectAlias alias)
        {
            dataSource = null;
            alias = null;
            string name = GetValue(DBANameArg.ID);
            // Every alias visited is logged at debug level until the match is found, so the debug
            // log lists the names seen before the requested one.
            foreach (ProjectDataSource ds in project.ProjectDataSources)
            {
                foreach (ProjectAlias pa in ds.ProjectAliass)
                {
                    Logger.Debug("Found alias: {0}", pa.Name);
                    // String.Compare without an ignoreCase argument is case-sensitive and uses the
                    // current culture, so "Sales" does not match "sales".
                    if (String.Compare(pa.Name, name) == 0)
                    {
                        dataSource = ds;
                        alias = pa;
                        Logger.Debug("Requested alias found: {0}", name);
                        // This break leaves only the inner loop. The alias check after that loop
                        // stops the outer one, so the first match in data-source order wins.
                        break;
                    }
                }
                if (alias != null) break;
            }
            return alias != null;
        }

        private static bool IsRelationalProvider(ProjectDataSource dataSource)
        {
            // Guid.Equals compares the values, so any Guid instance holding the same id counts as
            // relational.
            return dataSource.DatabaseProviderID.Equals(RelationalProviderId);
        }

        #endregion

	}
}
