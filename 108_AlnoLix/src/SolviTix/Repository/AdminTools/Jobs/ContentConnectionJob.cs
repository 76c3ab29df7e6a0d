/*
 * Serves as the base for content-connection jobs and caches the repository root, the target
 * project and a default project language, each resolved on first use. Subclasses call
 * TryGetContentConnection to find a connection by the name argument, and UpdateXmlConfiguration to
 * rewrite a connection's XML from whichever URL, repository, project and catalog arguments were
 * given. The nested ConnectionParameters turns that XML into four string properties and back.
 * Fields not given on the command line therefore keep the values already stored.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.ContentConnection;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Jobs.DbaConfig;
using AlnoLix.Exceptions;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal abstract class ContentConnectionJob : RepositoryJob
    {
        /// <summary>
        /// The catalog's provider id is converted into a Guid through its string form, once for all
        /// jobs of this type.
        /// </summary>
        protected static readonly Guid ContentProviderId = new Guid(DashboardCatalog.AsWsContentConnectionProviderId.ToString());

        private Root _root;
        private Project _project;
        private ProjectLanguage _defaultLang;

        /// <summary>
        /// The root connects on first access and is reused after that.
        /// </summary>
        private Root RepositoryMeta
        {
            get { return _root ?? (_root = Connect(this)); }
        }

        protected Project Project
        {
            // A missing project is not cached: _project stays null, so every later access repeats
            // the name lookup.
            get
            {
                if (_project == null)
                {
                    string projectName = GetValue(ProjectArg.ID);
                    if (RepositoryMeta.Projects.ContainsName(projectName))
                    {
                        _project = RepositoryMeta.Projects[projectName];
                    }
                }
                return _project;
            }
        }

        /// <summary>
        /// Finds the project language that matches the current UI culture or its parent, and
        /// creates it when the project has none.
        /// </summary>
        protected ProjectLanguage DefaultLanguage
        {
            get
            {
                if (_defaultLang == null)
                {
                    CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
                    // A specific culture such as "de-CH" is replaced by its parent "de". A neutral
                    // culture such as "de" has the invariant culture as its parent, so it is kept
                    // as it is.
                    CultureInfo lookFor = uiCulture;
                    if (lookFor.Parent != (CultureInfo.InvariantCulture))
                    {
                        lookFor = uiCulture.Parent;
                    }

                    // The collection is refreshed first so that the search sees the languages
                    // currently stored.
                    Project.ProjectLanguages.Refresh();
                    foreach (ProjectLanguage lang in Project.ProjectLanguages)
                    {
                        // A language matches either on its English name, such as "German", or on
                        // its culture code, such as "de". The first match wins.
                        if (lang.Name == lookFor.EnglishName || lang.Culture == lookFor.Name)
                        {
                            _defaultLang = lang;
                            break;
                        }
                    }

                    // A new language takes its name, description, culture code and value from the
                    // culture's English, native, code and display names, and it is checked in
                    // before it is returned.
                    if (_defaultLang == null)
                    {
                        // not found, add the new
                        _defaultLang = Project.ProjectLanguages.Add();
                        _defaultLang.Name = lookFor.EnglishName;
                        _defaultLang.Description = lookFor.NativeName;
                        _defaultLang.Culture = lookFor.Name;
                        _defaultLang.Value = lookFor.DisplayName;
                        _defaultLang.Checkin(true);
                    }
                }
                return _defaultLang;
            }
        }

        /// <summary>
        /// Returns false with a null connection when the project is missing or no connection has
        /// exactly the requested name. When several match, the first in collection order is used.
        /// </summary>
        protected bool TryGetContentConnection(out ProjectContentConnection contentConnection)
        {
            contentConnection = null;

            if (Project != null)
            {
                string repoContentConnName = GetValue(ContentConnectionNameArg.ID);
                ProjectContentConnections contentConnections = Project.ProjectContentConnections;
                Logger.Debug("Searching for content-connection '{0}'. {1} content-connection exists.", repoContentConnName, contentConnections.Count);

                foreach (ProjectContentConnection connection in contentConnections)
                {
                    string connectionName = GetContentConnectionName(connection);
                    if (String.Equals(connectionName, repoContentConnName))
                    {
                        contentConnection = connection;
                        Logger.Info("Content-connection '{0}' found. (ID:{1})", repoContentConnName, connection.ID);
                        break;
                    }
                }
            }
            return (contentConnection != null);
        }

        protected static string GetContentConnectionName(ProjectContentConnection connection)
        {
            string connectionName = connection.Name;
            return connectionName;
        }


        /// <summary>
        /// The flag records whether BeginTransaction returned. A failure in BeginTransaction itself
        /// is rethrown without a rollback, while any later failure rolls the transaction back and
        /// then rethrows.
        /// </summary>
        protected void UpdateXmlConfiguration(ProjectContentConnection connection)
        {
            bool transactionPending = false;
            try
            {
                using (new CheckableManager(connection, OperationType.None))
                {
                    RepositoryMeta.BeginTransaction(); //starts a transaction
                    transactionPending = true;

                    var contentParams = new ConnectionParameters();
                    // The stored XML must parse, because an empty or malformed configuration
                    // throws here and leads to a rollback.
                    contentParams.Deserialize(connection.XMLConfiguration);

                    // Only arguments present on the command line overwrite a field; every other
                    // field keeps the value parsed from the stored XML.
                    SetProperty(ContentConnectionUrlArg.ID, value => contentParams.Url = value);
                    SetProperty(ContentConnectionRepositoryNameArg.ID, value => contentParams.Repository = value);
                    SetProperty(ContentConnectionProjectNameArg.ID, value => contentParams.Project = value);
                    SetProperty(ContentConnectionCatalogNameArg.ID, value => contentParams.ReportCatalog = value);

                    var serializedConfig = contentParams.Serialize();

                    connection.XMLConfiguration = serializedConfig;
                    // The commit comes only after Update succeeds; if Update throws, the catch
                    // block rolls back.
                    connection.Update(true);

                    RepositoryMeta.CommitTransaction();
                }
            }
            catch
            {
                if (transactionPending)
                    RepositoryMeta.RollbackTransaction();
                throw;
            }
        }

        private void SetProperty(ArgId valueSourceId, Action<string> propertySetter)
        {
            if (IsPresent(valueSourceId))
            {
                string value = GetValue(valueSourceId);
                propertySetter(value);
            }
        }

        /// <summary>
        /// Maps the four connection settings to and from XML that has root
        /// "ASWSConnectionParameters" and a Version attribute of 1.
        /// </summary>
        private sealed class ConnectionParameters
        {
            private const string XmlRoot = "ASWSConnectionParameters";
            private const int XmlVersion = 1;

            public string Url { get; set; }
            public string Repository { get; set; }
            public string Project { get; set; }
            public string ReportCatalog { get; set; }

            public string Serialize()
            {
                // All four elements are always written; a null property becomes an empty element,
                // such as <Url />.
                var xdoc = new XDocument(new XDeclaration("1.0", "UTF-8", "yes"),
                    new XElement(XmlRoot,
                        new XAttribute("Version", XmlVersion),
                        new XElement("Url", Url),
                        new XElement("Repository", Repository),
                        new XElement("Project", Project),
                        new XElement("ReportCatalog", ReportCatalog)
                    )
                );

                return xdoc.ToString(SaveOptions.DisableFormatting);
            }

            public void Deserialize(string xmlConfig)
            {
                // XDocument.Parse throws on empty or malformed text, and the Version attribute is
                // never read.
                XElement root = XDocument.Parse(xmlConfig).Root;
                if (root != null)
                {
                    SetProperty(root, "Url", value => Url = value);
                    SetProperty(root, "Repository", value => Repository = value);
                    SetProperty(root, "Project", value => Project = value);
                    SetProperty(root, "ReportCatalog", value => ReportCatalog = value);
                }
            }

            private static void SetProperty(XElement root, string elementName, Action<string> propertySetter)
            {
                // Only the first direct child with the given name counts; a missing element leaves
                // the property unchanged.
                XElement element = root.Elements(elementName).FirstOrDefault();
                if(element != null)
                {
                    propertySetter(element.Value);
                }
            }
        }
    }
}
