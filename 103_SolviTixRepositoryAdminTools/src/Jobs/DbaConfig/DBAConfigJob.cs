/*
 * A repository job that finds a named database alias inside a named project and reconfigures it
 * within one server transaction. ExecuteImpl connects and resolves the project by name, then
 * FindAlias searches every data source for the alias. The data source's provider ID chooses a
 * relational or non-relational configurator, and its Configure call runs between BeginTransaction
 * and CommitTransaction. Any exception there rolls back and becomes a FailureResult. A missing
 * project or alias fails before a transaction is opened. The argument lists are built on first
 * access and then cached.
 */
using System;
using System.Collections.Generic;
using SolviTix.Repository.AdminTools.Arguments.BIS;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Common;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Logging;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.DBAConfig
{
    internal class DBAConfigJob : RepositoryJob
    {
        //	Jobs

        public static readonly JobId ID = JobId.Create("DBA-Config");

        private static readonly string[] altNames = {"DBAConfig"};

        //	Arguments

        private static readonly Guid RelationalProviderID = new Guid("24124297-f06b-48e8-9bb5-e75cf894c77d");

        // Fields

        private IEnumerable<ArgId> _mandatoryArgs;
        /// <summary>
        /// Both lists stay null until first read and keep the helper's result from then on.
        /// </summary>
        private IEnumerable<ArgId> _optionalArgs;

        public override JobId Id
        {
            get { return ID; }
        }

        protected override IEnumerable<string> AlternateNames
        {
            get { return altNames; }
        }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                // On first read, the project and alias IDs go through
                // ArgumentsHelper.RepositoryMandatoryArgs, and the returned sequence is stored so
                // later reads skip the helper.
                if (_mandatoryArgs == null)
                {
                    ArgId[] mandatoryArgs =
                    {
                        ProjectArg.ID,
                        DBANameArg.ID
                    };
                    _mandatoryArgs = new ArgumentsHelper(this).RepositoryMandatoryArgs(mandatoryArgs);
                }
                return _mandatoryArgs;
            }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                if (_optionalArgs == null)
                {
                    ArgId[] optionalArgs =
                    {
                        DBANewNameArg.ID,
                        DBADescriptionArg.ID,
                        // RDBMS and others
                        DBADatabaseProviderTypeArg.ID,
                        DBAServerArg.ID,
                        DBADatabaseArg.ID,
                        DBAAuthArg.ID,
                        DBAAuthUserArg.ID,
                        DBAAuthPasswordArg.ID,
                        DBAAutoConnectArg.ID,
                        // XML
                        DBARelationalDriverArg.ID,
                        // ODBC
                        DBAOdbcDsnArg.ID,
                        // OLEDB
                        DBACustomConnStringArg.ID,
                        DBAOleDbProviderArg.ID,
                        // BIS
                        BisTenantArg.ID,
                        BisUserArg.ID,
                        BisPasswordArg.ID,
                        BisPortArg.ID,
                        // LDAP
                        BisLdapServerArg.ID,
                        BisLdapPortArg.ID,
                        // SPNego
                        BisCasServerArg.ID,
                        BisCasPortArg.ID 
                    };
                    _optionalArgs = new ArgumentsHelper(this).RepositoryOptionalArgs(optionalArgs);
                }
                return _optionalArgs;
            }
        }

        public override string HelpDescription
        {
            get { return "Adjusts the Database Aliases in a given Repository"; }
        }

        //	Protected methods

        protected override void ExecuteImpl()
        {
            // Connect to the Server.
            Root root = Connect(this);
            string projectName = GetValue(ProjectArg.ID);
            // Checking ContainsName first turns an unknown project into a failure message rather
            // than an indexer lookup.
            if (root.Projects.ContainsName(projectName))
            {
                Project project = root.Projects[projectName];

                ProjectDataSource ds;
                ProjectAlias a;
                bool found = FindAlias(project, out ds, out a);
                if (found)
                {
                    try
                    {
                        // The transaction opens only after both project and alias are known, so
                        // failed lookups never need a rollback.
                        root.BeginTransaction();

                        AliasConfigurator cfg;
                        // A data source whose DatabaseProviderID equals RelationalProviderID gets
                        // RelationalAliasConfigurator; any other GUID gets
                        // NonRelationalAliasConfigurator.
                        if (IsRelationalProvider(ds))
                            cfg = new RelationalAliasConfigurator(this, ds, a);
                        else
                            cfg = new NonRelationalAliasConfigurator(this, ds, a);

                        cfg.Configure();

                        root.CommitTransaction();

                        // Success is recorded only after the commit returns; if the commit throws,
                        // the catch rolls back instead.
                        Result = new SuccessResult();
                    }
                    catch (Exception e)
                    {
                        root.RollbackTransaction();
                        Result = new FailureResult(e);
                    }
                }
                else
                {
                    Result = new FailureResult("Alias '{0}' hasn't been found.",
                        GetValue(DBANameArg.ID));
                    return;
                }
            }
            else
            {
                // Unsupplied server or catalog values print as "<unknown>", e.g. "Project 'Sales'
                // hasn't been found. (server:<unknown>, database:<unknown>)".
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

            string aliasName = GetValue(DBANameArg.ID);
            // Every alias visited before the match is logged at debug level, and the first match
            // in data-source order wins.
            foreach (ProjectDataSource ds in project.ProjectDataSources)
            {
                foreach (ProjectAlias a in ds.ProjectAliass)
                {
                    Logger.Debug("Found alias: {0}", a.Name);
                    // string.Compare without options is case-sensitive and culture-aware, so
                    // "Main" does not match "main".
                    if (string.Compare(a.Name, aliasName) == 0)
                    {
                        dataSource = ds;
                        alias = a;
                        Logger.Debug("Requested alias found: {0}", aliasName);
                        // This break leaves only the inner loop; the null check below ends the
                        // outer one.
                        break;
                    }
                }
                if (null != alias)
                    break;
            }

            return null != alias;
        }

        private static bool IsRelationalProvider(ProjectDataSource dataSource)
        {
            // The GUIDs are compared by value through Guid.Equals.
            return dataSource.DatabaseProviderID.Equals(RelationalProviderID);
        }
    }
}
