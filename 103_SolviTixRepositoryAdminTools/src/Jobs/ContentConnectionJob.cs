/*
 * Shared base for the content-connection jobs. It lazily connects to the repository, resolves the
 * project named by the project argument, and finds a connection by its exact name. It also
 * rewrites a connection's XML parameters inside a repository transaction, using whichever
 * parameter arguments are present. The repository, project and default language are cached per job
 * instance, and derived jobs check Project for null before using the other members.
 */
namespace SolviTix.Repository.AdminTools.Jobs
{
    using System;
    using System.Globalization;
    using System.Threading;

    using ZalneZa.Common;
    using ZalneZa.Common.Console;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.ContentConnection;
    using ZalneZa.Repository.Metadata.Objects;

    internal abstract class ContentConnectionJob : RepositoryJob
    {
        /// <summary>
        /// Provider identifier written into IDContentProvider of each connection the create job
        /// adds.
        /// </summary>
        protected static readonly ObjectId ContentProviderId = new ObjectId("ABBD673B-5E89-449D-83BD-54F834180F17");

        private IRepositoryMetadata _repository;
        private Project _project;
        private ProjectLanguage _defaultLang;

        /// <summary>
        /// Connect runs on first access only; later reads reuse the cached metadata.
        /// </summary>
        private IRepositoryMetadata Repository { get { return _repository ?? (_repository = Connect(this)); } }
        protected Project Project
        {
            get
            {
                // While the lookup fails _project stays null, so every access repeats it; a
                // missing project name yields null rather than an exception.
                if (_project == null)
                {
                    var projName = GetValue(Arguments.Repository.ProjectArg.ID);
                    if (Repository.Projects.ContainsName(projName))
                        _project = Repository.Projects[projName];
                }
                return _project;
            }
        }

        protected ProjectLanguage DefaultLanguage
        {
            get
            {
                if (_defaultLang == null)
                {
                    // A specific UI culture is replaced by its parent, so de-DE is matched as de;
                    // a neutral culture, whose parent is the invariant culture, is kept.
                    var currentCulture = Thread.CurrentThread.CurrentUICulture;
                    var culture = currentCulture;
                    if (culture.Parent != CultureInfo.InvariantCulture)
                        culture = currentCulture.Parent;
                    Project.ProjectLanguages.Refresh();
                    foreach (var lang in Project.ProjectLanguages)
                    {
                        // A language matches if either its Name equals the culture's English name
                        // or its Culture equals the culture name; the first match wins.
                        if (lang.Name != culture.EnglishName && lang.Culture != culture.Name)
                            continue;

                        _defaultLang = lang;
                        break;
                    }

                    // With no match, a language is created from the culture and checked in, so
                    // once Project exists the property does not return null.
                    if (_defaultLang == null)
                    {
                        _defaultLang = Project.ProjectLanguages.Add();
                        _defaultLang.Name = culture.EnglishName;
                        _defaultLang.Description = culture.NativeName;
                        _defaultLang.Culture = culture.Name;
                        _defaultLang.Value = culture.DisplayName;
                        _defaultLang.Checkin(true);
                    }
                }
                return _defaultLang;
            }
        }

        /// <summary>
        /// Compares names with case-sensitive ordinal string.Equals and stops at the first match;
        /// returns false, with a null out value, when the project is missing or no name matches.
        /// </summary>
        protected bool TryGetContentConnection(out ProjectContentConnection contentConnection)
        {
            contentConnection = null;
            if (Project != null)
            {
                var cconName = GetValue(Arguments.ContentConnection.ContentConnectionNameArg.ID);
                var connections = Project.ProjectContentConnections;
                Logger.Debug("Searching for content-connection '{0}'. {1} content-connection exists.", cconName, connections.Count);
                foreach (var connection in connections)
                {
                    var name = GetContentConnectionName(connection);
                    if (!string.Equals(name, cconName))
                        continue;

                    contentConnection = connection;
                    Logger.Info("Content-connection '{0}' found. (ID:{1})", cconName, connection.Id);
                    break;
                }
            }
            return contentConnection != null;
        }

        protected static string GetContentConnectionName(ProjectContentConnection connection)
        {
            string name = connection.Name;
            return name;
        }

        protected void UpdateXmlConfiguration(ProjectContentConnection connection)
        {
            var transactionStarted = false;
            try
            {
                ConnectionParameters contentParams;
                // Only parameters whose argument is present are overwritten; the rest keep their
                // deserialized values before the result is serialized back and committed.
                using (new DbaConfig.CheckableManager(connection, DbaConfig.OperationType.None))
                {
                    Repository.BeginTransaction();
                    // Set only after BeginTransaction returns, so the catch rolls back just a
                    // transaction that was actually opened.
                    transactionStarted = true;
                    contentParams = ConnectionParameters.Deserialize(connection.XMLConfiguration);

                    SetProperty(Arguments.ContentConnection.ContentConnectionUrlArg.ID, value => contentParams.Url = value);
                    SetProperty(Arguments.ContentConnection.ContentConnectionRepositoryNameArg.ID, value => contentParams.Repository = value);
                    SetProperty(Arguments.ContentConnection.ContentConnectionProjectNameArg.ID, value => contentParams.Project = value);
                    SetProperty(Arguments.ContentConnection.ContentConnectionCatalogNameArg.ID, value => contentParams.ReportCatalog = value);

                    var xml = contentParams.Serialize();
                    connection.XMLConfiguration = xml;
                    connection.Update(true);
                    Repository.CommitTransaction();
                }
            }
            catch 
            {
                if (transactionStarted)
                {
                    Repository.RollbackTransaction();
                }
                // Rethrows the original exception so each caller decides how to report it.
                throw;
            }
        }

        private void SetProperty(ArgId valueSourceId, Action<string> propertySetter)
        {
            if (IsPresent(valueSourceId))
            {
                var newValue = GetValue(valueSourceId);
                propertySetter.Invoke(newValue);
            }
        }
    }
}
