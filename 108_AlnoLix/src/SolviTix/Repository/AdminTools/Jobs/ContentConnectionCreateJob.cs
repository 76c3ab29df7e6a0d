/*
 * Adds a named content connection to a project, as the admin job "create-content-connection" or
 * "CreateContentConnection". DoExecute checks in order that the project exists, that it has a
 * dashboard catalog and that no connection already has the requested name, and it sets a
 * FailureResult at the first check that fails. On success CreateContentConnection adds the
 * connection, builds its name and description as shared strings in the project's default language,
 * and then hands over to the base class's UpdateXmlConfiguration. That method writes the URL,
 * repository, project and catalog values into the connection's XML.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments.ContentConnection;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Help;
using SolviTix.Repository.AdminTools.Jobs.DbaConfig;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class ContentConnectionCreateJob : ContentConnectionJob
    {
        public static readonly JobId ID = JobId.Create("create-content-connection");

        private static readonly string[] AltNames = new[] { "CreateContentConnection" };

        #region JOB PROPERTIES

        protected override IEnumerable<ArgId> MandatorySpecificArgs
        {
            get { return new[] { ProjectArg.ID, ContentConnectionNameArg.ID, ContentConnectionUrlArg.ID, ContentConnectionRepositoryNameArg.ID,
                                 ContentConnectionProjectNameArg.ID, ContentConnectionCatalogNameArg.ID}; }
        }

        protected override IEnumerable<ArgId> OptionalSpecificArgs
        {
            get { return new[] { ContentConnectionDescriptionArg.ID }; }
        }

        protected override IEnumerable<string> AlternateNames
        {
            get { return AltNames; }
        }

        public override string HelpDescription
        {
            get { return String.Format("Creates Content-Connection in WebFramework project."); }
        }

        public override GroupId Group
        {
            get { return KnownGroups.Content; }
        }

        #endregion JOB PROPERTIES

        protected override void DoExecute()
        {
            // The base class resolves Project lazily, and it is null when the repository has no
            // project of the given name.
            if (Project != null)
            {
                // A project with zero dashboard catalogs fails the job before anything is changed.
                if (Project.DashboardCatalogs.Count > 0)
                {
                    ProjectContentConnection contentConnection;
                    // The name match uses String.Equals and is case-sensitive, so "Docs" does not
                    // block creating "docs".
                    if (!TryGetContentConnection(out contentConnection))
                    {
                        contentConnection = CreateContentConnection();
                        Result = new SuccessResult("Content-Connection '{0}' was successfully created in project '{1}'", GetContentConnectionName(contentConnection), Project.Name);
                    }
                    else
                        Result = new FailureResult("Content-Connection '{0}' already exist.", GetValue(ContentConnectionNameArg.ID));
                }
                else
                    Result = new FailureResult("There is no Dashboard Catalog created in project '{0}'. Can't create Content-Connection", Project.Name);
            }
            else
                Result = new FailureResult("Project '{0}' hasn't been found. (repository:{1})", GetValue(ProjectArg.ID),
                    GetValue(RepositoryNameArg.ID, "<unknown>"));
        }

        /// <summary>
        /// The minimal XML uses the same root element that ConnectionParameters parses, so the
        /// first parse finds no child elements and leaves every parameter null before the arguments
        /// are applied.
        /// </summary>
        private const string ContentConnectionType = "Contents";
        private const string ContentConnectionStringName = "ContentConnectionName";
        private const string ContentConnectionStringDescription = "ContentConnectionDescription";
        private const string ContentConnectionEmptyXmlConfiguration = "<ASWSConnectionParameters />";

        private ProjectContentConnection CreateContentConnection()
        {
            ProjectContentConnection connection;


            // All additions to the project happen inside this CheckableManager scope, and the
            // using block ends the scope even if a step throws.
            using (new CheckableManager(Project, OperationType.None))
            {

                string connectionName = GetValue(ContentConnectionNameArg.ID);
                string connectionDescription = GetValue(ContentConnectionDescriptionArg.ID);


                connection = Project.ProjectContentConnections.Add();
                connection.ConnectionType = ContentConnectionType;
                connection.NameProjectSharedString = CreateContentConnectionString(EProjectSharedStringType.ContentConnectionName,
                                                                                   ContentConnectionStringName, connectionName);
                connection.DescProjectSharedString = CreateContentConnectionString(EProjectSharedStringType.ObjectDescription,
                                                                                   ContentConnectionStringDescription, connectionDescription);
                connection.IDContentProvider = ContentProviderId;
                connection.XMLConfiguration = ContentConnectionEmptyXmlConfiguration;

                // This runs last because it parses the empty configuration set just above and
                // replaces it with the argument values inside its own transaction.
                UpdateXmlConfiguration(connection);
            }
            return connection;
        }

        /// <summary>
        /// Creating the shared string reads DefaultLanguage, which can add a language to the
        /// project. One value is stored in that language, and the string is checked in recursively
        /// before it is returned.
        /// </summary>
        private ProjectSharedString CreateContentConnectionString(EProjectSharedStringType type, string name, string content)
        {
            ProjectSharedString sharedString = Project.ProjectSharedStrings.Add(ExtenderEProjectSharedStringType.Id(type));
            sharedString.Name = name;
            sharedString.CreatorLanguage = DefaultLanguage;

            ProjectSharedStringValue stringValue = sharedString.ProjectSharedStringValues.Add();
            stringValue.ProjectLanguage = sharedString.CreatorLanguage;
            stringValue.Content = content;

            sharedString.CheckinRecursive(true);

            return sharedString;
        }
    }
}
