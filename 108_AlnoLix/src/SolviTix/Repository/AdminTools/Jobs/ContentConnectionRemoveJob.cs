/*
 * Removes a named content connection from a project and reports the outcome as the job result. The
 * project and the connection are resolved through the inherited ContentConnectionJob members. If
 * either one is missing, the job sets a FailureResult and stops before anything is changed.
 * Otherwise it wraps the recursive delete in two nested CheckableManager scopes, the project first
 * and then the connection. Once both scopes are disposed, it records a SuccessResult.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.ContentConnection;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Jobs.DbaConfig;
using AlnoLix.Tree;


namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class ContentConnectionRemoveJob : ContentConnectionJob
    {
        public static readonly JobId ID = JobId.Create("remove-content-connection");
        private static readonly string[] AltNames = new[] { "RemoveContentConnection" };

        /// <summary>
        /// The project and the content-connection name must both be given, because DoExecute
        /// resolves both of them.
        /// </summary>
        protected override IEnumerable<ArgId> MandatorySpecificArgs
        {
            get
            {
                return new[] { ProjectArg.ID, ContentConnectionNameArg.ID };
            }
        }

        protected override IEnumerable<string> AlternateNames { get { return AltNames; } }

        public override string HelpDescription
        {
            get
            {
                return "Removes Content-Connection in WebFramework project.";
            }
        }

        public override GroupId Group
        {
            get
            {
                return SolviTix.Repository.AdminTools.Help.KnownGroups.Content;
            }
        }

        protected override void DoExecute()
        {
            // Project is null when the given project could not be found; the message falls back to
            // "<unknown>" if no repository name was supplied.
            if (Project == null)
            {
                Result = new FailureResult("Project '{0}' hasn't been found. (Repository:'{1}')",
                    GetValue(ProjectArg.ID), GetValue(RepositoryNameArg.ID, "<unknown>"));
                return;
            }

            ProjectContentConnection connection;
            if (!TryGetContentConnection(out connection))
            {
                Result = new FailureResult("Content-Connection '{0}' doesn't exist.", GetValue(ContentConnectionNameArg.ID));
                return;
            }

            // The project scope uses OperationType.None and the connection scope uses Recursively.
            // Both scopes are disposed in reverse order after DeleteRecursive(true) returns or
            // throws.
            using (new CheckableManager(Project, OperationType.None))
            {
                using (new CheckableManager(connection, OperationType.Recursively))
                {
                    connection.DeleteRecursive(true);
                }
            }

            Result = new SuccessResult("Content-Connection '{0}' has been successfully removed from project '{1}'",
                GetValue(ContentConnectionNameArg.ID), Project.Name);
        }
    }
}
