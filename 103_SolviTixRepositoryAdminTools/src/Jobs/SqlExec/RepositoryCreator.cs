/*
 * Creates a repository schema on a database server for the repository-create job, with one
 * subclass per database kind. The base class lists optional arguments and builds an admin
 * connection by running a DbAdminConnectionBuilder through the job's provider argument. Subclasses
 * name their mandatory arguments and do the work in Execute. OracleRepositoryCreator optionally
 * drops the existing schema, then runs a script file to create it, turning any exception into a
 * failure result.
 */
using System;
using System.Collections.Generic;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Jobs.AdminConnection;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;
using QuateTo.Tools.CliTools.Logging;

namespace SolviTix.Repository.AdminTools.Jobs.SqlExec
{
    abstract class RepositoryCreator
    {
        private readonly RepositoryCreateJob _job;

        protected RepositoryCreator(RepositoryCreateJob job)
        {
            _job = job;
        }

        /// <summary>
        /// The drop-existing and create-in-existing ids are passed to
        /// ArgumentsHelper.DBCatalogOptionalArgs, and its result is returned as is.
        /// </summary>
        public IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                var nonDBCatalogArgs = new[] { DropExistingArg.ID, CreateInExistingArg.ID };

                var argumentsHelper = new ArgumentsHelper(_job);

                return argumentsHelper.DBCatalogOptionalArgs(nonDBCatalogArgs);
            }
        }

        public abstract IEnumerable<ArgId> MandatoryArgs { get; }

        public abstract JobResult Execute();

        protected RepositoryCreateJob Job { get { return _job; } }

        /// <summary>
        /// Uses the same provider for both the connection and the schema arguments.
        /// </summary>
        protected DbAdminConnection CreateAdminConnection(IArgumentProvider connectionArguments)
        {
            return CreateAdminConnection(connectionArguments, connectionArguments);
        }

        protected DbAdminConnection CreateAdminConnection(IArgumentProvider connectionArguments, IArgumentProvider schemaArguments)
        {
            var provider = _job.GetArgument<ProviderArg>();

            var service = new DbAdminConnectionBuilder(connectionArguments, schemaArguments);
            var adminConnection = provider.RunService<DbAdminConnection>(service);

            return adminConnection;
        }
    }

    class OracleRepositoryCreator : RepositoryCreator
    {
        public OracleRepositoryCreator(RepositoryCreateJob job)
            : base(job)
        {
        }

        /// <summary>
        /// Script file, tablespace user name and password ids are passed to DBCatalogMandatoryArgs,
        /// and its result is returned as is.
        /// </summary>
        public override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                var dbCatalogArgs = new[] { ScriptFileArg.ID, TablespaceUserNameArg.ID, TablespaceUserPasswordArg.ID };

                var argumentsHelper = new ArgumentsHelper(Job);

                return argumentsHelper.DBCatalogMandatoryArgs(dbCatalogArgs);
            }
        }

        public override JobResult Execute()
        {
            JobResult result;

            try
            {
                var userName = Job.GetValue(TablespaceUserNameArg.ID);
                var tablespace = Job.GetValue(TablespaceArg.ID);
                Logger.Debug("Creating schema for user '{0}' in tablespace '{1}'...", userName, tablespace);

                // The job supplies the connection arguments and SchemaArgumentsProvider the schema
                // ones. The using block disposes the connection even when creation throws.
                using (var connection = CreateAdminConnection(Job, new SchemaArgumentsProvider(Job)))
                {
                    // Dropping happens only if the argument is both present and true; otherwise
                    // CreateSchema runs against whatever already exists.
                    if (Job.IsPresent(DropExistingArg.ID) && Job.GetArgument<DropExistingArg>().IsTrue)
                    {
                        Logger.Debug("Dropping tablespace if exist...");
                        connection.DropSchema();
                        Logger.Debug("Dropping tablespace if exist... finished");
                    }

                    var script = Job.GetValue(ScriptFileArg.ID);
                    connection.CreateSchema(script);

                    result = new SuccessResult("Schema successfully created");
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from connection setup, is returned as a failure
                // result rather than rethrown.
                result = new FailureResult(ex, "Failed to create schema");
            }

            return result;
        }
    }
}
