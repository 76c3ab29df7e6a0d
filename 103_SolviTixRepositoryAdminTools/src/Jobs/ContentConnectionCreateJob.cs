/*
 * Creates a named content connection in a repository project. ExecuteJob checks in order that the
 * project exists, that it has at least one dashboard catalog and that no connection of that name
 * exists. Only then does CreateContentConnection add the connection, give it name and description
 * shared strings in the default language, and fill its XML parameters through the base
 * UpdateXmlConfiguration. Any failed check ends with a FailureResult and leaves the project
 * unchanged.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
    using System.Collections.Generic;

    using ZalneZa.Common.Console;
    using ZalneZa.Common.Console.ConsoleTools;
    using ZalneZa.Common.Console.ConsoleTools.Help;
    using ZalneZa.Repository.Metadata.Objects;
    using SolviTix.Repository.AdminTools.Help;

    internal class ContentConnectionCreateJob : ContentConnectionJob
    {
        public static readonly JobId ID = JobId.Create("create-content-connection");

        /// <summary>
        /// Written to ConnectionType of every connection this job creates.
        /// </summary>
        private const string ContentConnectionType = "Contents";
        /// <summary>
        /// Names given to the name and description shared strings; the texts supplied as arguments
        /// go into their values.
        /// </summary>
        private const string ContentConnectionStringName = "ContentConnectionName";
        private const string ContentConnectionStringDescription = "ContentConnectionDescription";
        /// <summary>
        /// Seed parameters, so that UpdateXmlConfiguration has a document to deserialize before it
        /// sets the fields.
        /// </summary>
        private const string ContentConnectionEmptyXmlConfiguration = "<ASWSConnectionParameters />";

        /// <summary>
        /// Unlike the config job, all four connection parameters are mandatory here, so each new
        /// connection gets URL, repository, project and catalog set.
        /// </summary>
        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                return new[]
                {
                    Arguments.Repository.ProjectArg.ID,
                    Arguments.ContentConnection.ContentConnectionNameArg.ID,
                    Arguments.ContentConnection.ContentConnectionUrlArg.ID,
                    Arguments.ContentConnection.ContentConnectionRepositoryNameArg.ID,
                    Arguments.ContentConnection.ContentConnectionProjectNameArg.ID,
                    Arguments.ContentConnection.ContentConnectionCatalogNameArg.ID
                };
            }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                return new[] { Arguments.ContentConnection.ContentConnectionDescriptionArg.ID };
            }
        }

        public override string HelpDescription
        {
            get { return "Creates Content-Connection in WebFramework project."; }
        }

        public override GroupId Group
        {
            get { return KnownGroups.Content; }
        }

        protected override void ExecuteJob()
        {
           
            if (Project == null)
            {
                Result = new FailureResult("Project '{0}' hasn't been found. (repository:{1})"
                    , GetValue(Arguments.Repository.ProjectArg.ID)
                    , GetValue(Arguments.Repository.RepositoryNameArg.ID, "<unknown>"));
                return;
            }
            if (!Project.DashboardCatalogs.Any)
            {
                Result = new FailureResult("There is no Dashboard Catalog created in project '{0}'. Can't create Content-Connection", Project.Name);
                return;
            }

            ProjectContentConnection connection;
            // Creation runs only when the name lookup fails; an existing connection with that name
            // leads to the failure below instead.
            if (!TryGetContentConnection(out connection))
            {
                connection = CreateContentConnection();
                // The message reads the name back from the new connection.
                Result = new SuccessResult("Content-Connection '{0}' was successfully created in project '{1}'", GetContentConnectionName(connection), Project.Name);
                return;
            }
            
            var connectionName = GetValue(Arguments.ContentConnection.ContentConnectionNameArg.ID);               
            Result = new FailureResult("Content-Connection '{0}' already exist.", connectionName);
        }

        /// <summary>
        /// Order matters: the shared strings need DefaultLanguage, which may itself add and check
        /// in a language, and XMLConfiguration must hold the seed before UpdateXmlConfiguration
        /// deserializes it.
        /// </summary>
        private ProjectContentConnection CreateContentConnection()
        {
            ProjectContentConnection conn;
            string connName, connDesc;
            using (new DbaConfig.CheckableManager(Project, DbaConfig.OperationType.None))
            {
                connName = GetValue(Arguments.ContentConnection.ContentConnectionNameArg.ID);
                connDesc = GetValue(Arguments.ContentConnection.ContentConnectionDescriptionArg.ID);
                conn= Project.ProjectContentConnections.Add();
                conn.ConnectionType = ContentConnectionType;
                conn.NameProjectSharedString = CreateContentConnectionString(EProjectSharedStringType.ContentConnectionName, ContentConnectionStringName, connName);
                conn.DescProjectSharedString = CreateContentConnectionString(EProjectSharedStringType.ContentConnectionDescription, ContentConnectionStringDescription, connDesc);
                conn.IDContentProvider = ContentConnectionJob.ContentProviderId;
                conn.XMLConfiguration = ContentConnectionEmptyXmlConfiguration;
                UpdateXmlConfiguration(conn);
            }
            return conn;
        }

        /// <summary>
        /// Adds a shared string of the given type, creates one value in the creator language with
        /// the given content, and checks both in with CheckinRecursive.
        /// </summary>
        private ProjectSharedString CreateContentConnectionString(EProjectSharedStringType type, string name, string content)
        {

            var str = Project.ProjectSharedStrings.Add(type.Id());
            str.Name = name;
            str.CreatorLanguage = DefaultLanguage;
            var strValue = str.ProjectSharedStringValues.Add();
            strValue.ProjectLanguage = str.CreatorLanguage;
            strValue.Content = content;
            str.CheckinRecursive(true);
            return str;
        }
    }
}
