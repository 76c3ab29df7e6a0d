/*
 * Deletes a named content connection from a repository project. After checking that the project
 * and the connection exist, it deletes the connection with DeleteRecursive. The delete runs inside
 * two nested CheckableManager scopes: the project with OperationType.None and the connection with
 * OperationType.Recursively.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
    using System.Collections.Generic;

    using ZalneZa.Common.Console;
    using ZalneZa.Common.Console.ConsoleTools;
    using ZalneZa.Common.Console.ConsoleTools.Help;
    using ZalneZa.Repository.Metadata.Objects;
    using SolviTix.Repository.AdminTools.Help;

    internal class ContentConnectionRemoveJob : ContentConnectionJob
    {
        public static readonly JobId ID = JobId.Create("remove-content-connection");

        /// <summary>
        /// Only project and connection name are needed to identify the connection to remove.
        /// </summary>
        protected override IEnumerable<ArgId> MandatoryArgs { get { return new[] { Arguments.Repository.ProjectArg.ID, Arguments.ContentConnection.ContentConnectionNameArg.ID }; } }

        public override string HelpDescription
        {
            get { return "Removes Content-Connection in WebFramework project."; }
        }

        public override GroupId Group
        {
            get { return KnownGroups.Content; }
        }

        protected override void ExecuteJob()
        {
            if (Project == null)
            {
                Result = new FailureResult("Project '{0}' hasn't been found. (Repository:'{1}')"
                    , GetValue(Arguments.Repository.ProjectArg.ID)
                    , GetValue(Arguments.Repository.RepositoryNameArg.ID, "<unknown>"));
                return;
            }

            ProjectContentConnection connection;
            // A missing connection ends in failure before any scope is opened, so nothing is
            // deleted.
            if (!TryGetContentConnection(out connection))
            {
                Result = new FailureResult("Content-Connection '{0}' doesn't exist.", GetValue(Arguments.ContentConnection.ContentConnectionNameArg.ID));
                return;
            }
            // The scopes are disposed in reverse order, connection first, after the delete; an
            // exception from it escapes ExecuteJob since there is no catch here.
            using (new DbaConfig.CheckableManager(Project, DbaConfig.OperationType.None))
            using (new DbaConfig.CheckableManager(connection, DbaConfig.OperationType.Recursively))
            {
                connection.DeleteRecursive(true);
            }

            Result = new SuccessResult("Content-Connection '{0}' has been successfully removed from project '{1}'",
                GetValue(Arguments.ContentConnection.ContentConnectionNameArg.ID),
                Project.Name);
        }
    }
}
