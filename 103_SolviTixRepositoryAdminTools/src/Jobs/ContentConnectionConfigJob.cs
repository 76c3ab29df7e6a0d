/*
 * Updates the stored parameters of an existing content connection in a repository project.
 * ExecuteJob first requires the project named by the project argument, then looks the connection
 * up by name through the base class and hands it to UpdateXmlConfiguration, which rewrites only
 * the parameters whose optional arguments were given. Every outcome, including an exception from
 * the update, ends as a Result instead of an escaping exception.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
    using System;
    using System.Collections.Generic;

    using ZalneZa.Common.Console;
    using ZalneZa.Common.Console.ConsoleTools;
    using ZalneZa.Common.Console.ConsoleTools.Help;
    using ZalneZa.Repository.Metadata.Objects;
    using SolviTix.Repository.AdminTools.Help;

    internal class ContentConnectionConfigJob : ContentConnectionJob
    {
        public static readonly JobId ID = JobId.Create("config-content-connection");

        /// <summary>
        /// Only project and connection name are required; each optional argument overwrites one
        /// parameter when present, so passing just the URL leaves repository, project and catalog
        /// as stored.
        /// </summary>
        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                return new[]
                {
                    Arguments.Repository.ProjectArg.ID,
                    Arguments.ContentConnection.ContentConnectionNameArg.ID,
                };
            }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                return new[] 
                { 
                    Arguments.ContentConnection.ContentConnectionUrlArg.ID,
                    Arguments.ContentConnection.ContentConnectionRepositoryNameArg.ID,
                    Arguments.ContentConnection.ContentConnectionProjectNameArg.ID,
                    Arguments.ContentConnection.ContentConnectionCatalogNameArg.ID
                };
            }
        }

        public override string HelpDescription
        {
            get { return string.Format("Configures Content-Connection in WebFramework project."); }
        }

        public override GroupId Group
        {
            get { return KnownGroups.Content; }
        }

        protected override void ExecuteJob()
        {
           
            // A null Project means the project name was not found in the repository; the
            // repository name falls back to "<unknown>" in the message when it is not supplied.
            if (Project == null)
            {
                Result = new FailureResult("Project '{0}' hasn't been found. (repository:{1})"
                    , GetValue(Arguments.Repository.ProjectArg.ID)
                    , GetValue(Arguments.Repository.RepositoryNameArg.ID, "<unknown>"));
                return;
            }

            ProjectContentConnection connection;
            if (!TryGetContentConnection(out connection))
            {
                var connectionName = GetValue(Arguments.ContentConnection.ContentConnectionNameArg.ID);
                Result = new FailureResult("Content connection '{0}' hasn't been found.", connectionName);
                return;
            }

            // UpdateXmlConfiguration rolls back its own transaction before rethrowing, so this
            // catch only turns the error into a failure result that carries the exception.
            try
            {
                UpdateXmlConfiguration(connection);
                var connectionName = GetValue(Arguments.ContentConnection.ContentConnectionNameArg.ID);
                Result = new SuccessResult("Content connection '{0}' was successfully updated", connectionName);
            }
            catch (Exception ex)
            {
                var connectionName = GetValue(Arguments.ContentConnection.ContentConnectionNameArg.ID);
                Result = new FailureResult(ex, "Failed to change content-connection '{0}'", connectionName);
            }
        }
    }
}
