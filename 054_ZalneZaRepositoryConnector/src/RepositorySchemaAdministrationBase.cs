/*
 * Creates, upgrades and drops a repository database schema, with derived classes supplying the
 * provider, the SQL scripts and the database connector. CreateRepository hands the database
 * creator a schema initializer that runs the initial script through the database manager the
 * creator passes in. UpdateRepository checks the two versions, takes an update script whose header
 * comment must name the required version, and runs it through a database manager built from the
 * connector's connection string. DeleteRepository hands the drop to a database cleaner. When
 * InitialScript or UpdateScript are set, they take priority over the scripts returned by the
 * abstract getters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Connector
{
    /// <summary>
    /// Provides methods for creating repository database schema
    /// </summary>
    public abstract class RepositorySchemaAdministrationBase : EasyDispose, IRepositorySchemaAdministration
    {
        #region IRepositorySchemaAdministration Members

        /// <summary>
        /// Provider type
        /// </summary>
        public abstract ProviderType Provider
        {
            get;
        }

        /// <summary>
        /// Create Repository database provider access object with default initial script
        /// </summary>
        /// <param name="descriptor">Descriptor of the database to create</param>
        /// <exception cref="CreateRepositorySchemaException">Thrown when repository creation fails</exception>
        public void CreateRepository(CreateDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            // The builder is used only to log the data source; the creator is built from the
            // descriptor itself.
            var builder = descriptor.GetDatabaseConnectionStringBuilder();

            ApplicationContext.Log.Info(this.GetType(), 2212, "Creating repository. DataSource: {0}", builder.DataSource);

            try
            {
                var creator = descriptor.ToDatabaseCreator();

                // The script is chosen inside the initializer, so InitialScript is read when the
                // creator invokes it, not here. A null or empty result still has to pass
                // ExecuteScript's argument checks.
                creator.SetSchemaInitializer(c =>
                {
                    var script = this.InitialScript ?? this.GetInitialScript();
                    // The log id 2212 matches the create messages, so the script run is logged
                    // together with the repository creation.
                    this.ExecuteScript(script, string.Format("Create {0} Repository Schema", this.Provider.Caption()), c, 2212);
                });

                creator.Create();

                ApplicationContext.Log.Info(this.GetType(), 2212, "Repository created. DataSource: {0}", builder.DataSource);
            }
            catch (CreateRepositorySchemaException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new CreateRepositorySchemaException(this.GetType(), ex, "Failed to create repository schema.");
            }
        }

        /// <summary>
        /// Updates repository from given version to the current version
        /// </summary>
        /// <param name="provider">Connection string builder used to access the repository</param>
        /// <param name="currentSchemaVersion">Current schema version</param>
        /// <param name="requiredSchemaVersion">Required schema version</param>
        /// <exception cref="DatabaseSchemaUpdateException">Thrown when schema update process has failed - inner exceptions specifies the reason</exception>
        public void UpdateRepository(IConnectionStringBuilder provider,
            DatabaseVersion currentSchemaVersion,
            DatabaseVersion requiredSchemaVersion)
        {
            ArgumentValidator.IsNotNull("currentSchemaVersion", currentSchemaVersion);
            ArgumentValidator.IsNotNull("requiredSchemaVersion", requiredSchemaVersion);

            // The connector is disposed when the block ends, whether the update succeeds or
            // throws.
            using (var connector = CreateConnector(provider.GetFull()))
            {
                // The repository is verified before the versions are compared, so a missing or
                // invalid repository fails first.
                connector.VerifyRepository();

                // Equal versions and downgrades are rejected here, outside the try, so they reach
                // the caller with their own error type and are not reported as UpdateFailed.
                if (currentSchemaVersion == requiredSchemaVersion)
                {
                    throw new DatabaseSchemaUpdateException(this.GetType(), SchemaUpdateErrorType.SameSchema, currentSchemaVersion, requiredSchemaVersion);
                }

                if (currentSchemaVersion > requiredSchemaVersion)
                {
                    throw new DatabaseSchemaUpdateException(this.GetType(), SchemaUpdateErrorType.CurrentSchemaIsNewer, currentSchemaVersion, requiredSchemaVersion);
                }

                // Script selection is also outside the try, so its InvalidScriptFileVersion errors
                // propagate unchanged.
                var script = this.GetUpdateScriptInternal(currentSchemaVersion, requiredSchemaVersion);

                //
                // Execute schema update utility                
                //
                try
                {
                    // The manager is built from the connector's own provider type and connection
                    // string, not from the provider argument.
                    var databaseManager = connector.ProviderType.ToBuilder(connector.ConnectionString).GetDatabaseManager();

                    ExecuteScript(script, "Update", databaseManager, 2210);
                }
                catch (Exception ex)
                {
                    // Every failure of the script run becomes UpdateFailed. ExecuteScript has
                    // already logged the details before rethrowing.
                    throw new DatabaseSchemaUpdateException(this.GetType(), ex, SchemaUpdateErrorType.UpdateFailed, currentSchemaVersion, requiredSchemaVersion);
                }
            }
        }

        /// <summary>
        /// Delete Repository from database
        /// </summary>
        /// <param name="descriptor">Descriptor of the database to drop</param>
        /// <exception cref="DeleteRepositorySchemaException">Thrown when delete fails</exception>
        public void DeleteRepository(DropDatabaseDescriptor descriptor)
        {
            ArgumentValidator.IsNotNull("descriptor", descriptor);

            // As in CreateRepository, the builder is only used for the data source in the log
            // lines.
            var builder = descriptor.GetDatabaseConnectionStringBuilder();

            ApplicationContext.Log.Info(this.GetType(), 2208, "Deleting repository. DataSource: {0}", builder.DataSource);

            try
            {
                var cleaner = descriptor.ToDatabaseCleaner();

                cleaner.Drop();

                ApplicationContext.Log.Info(this.GetType(), 2208, "Repository deleted. DataSource: {0}", builder.DataSource);
            }
            catch (DeleteRepositorySchemaException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new DeleteRepositorySchemaException(this.GetType(), ex, "Failed to delete repository schema. See inner exception for more details.");
            }
        }

        #endregion IRepositorySchemaAdministration Members

        #region Public methods

        /// <summary>
        /// Gets or sets the initial script.
        /// </summary>
        /// <value>
        /// The initial script.
        /// </value>
        public string InitialScript { get; set; }

        /// <summary>
        /// Gets or sets the update script.
        /// </summary>
        /// <value>
        /// The update script.
        /// </value>
        public string UpdateScript { get; set; }

        #endregion Public methods

        #region Abstract methods

        /// <summary>
        /// Gets the intial script.
        /// </summary>
        /// <returns></returns>
        protected abstract string GetInitialScript();

        /// <summary>
        /// Gets the update script.
        /// </summary>
        /// <param name="currentVersion">The current version.</param>
        /// <returns></returns>
        protected abstract string GetUpdateScript(DatabaseVersion currentVersion);

        /// <summary>
        /// Creates the database connector.
        /// </summary>
        /// <param name="connectionString">The connection string.</param>
        /// <returns></returns>
        protected abstract IDatabaseConnector CreateConnector(string connectionString);

        #endregion Abstract methods

        #region Internal helper methods

        /// <summary>
        /// Executes the given script using the database manager.
        /// </summary>
        /// <param name="script">The script to execute.</param>
        /// <param name="scriptName">Name of the script.</param>
        /// <param name="databaseManager">The database manager.</param>
        /// <param name="logId">The log id.</param>
        /// <param name="inTransaction">if set to <c>true</c> [in transaction].</param>
        protected void ExecuteScript(string script, string scriptName,
            IDatabaseManager databaseManager, int logId = 2007, bool inTransaction = false)
        {
            // These checks run before the try, so invalid arguments throw without a failure log
            // entry.
            ArgumentValidator.IsNotNullOrEmpty("script", script);
            ArgumentValidator.IsNotNullOrEmpty("scriptName", scriptName);
            ArgumentValidator.IsNotNull("databaseManager", databaseManager);

            try
            {
                ApplicationContext.Log.Info(this.GetType(), logId,
                                            "Begin execution of '{0}' script.", scriptName);

                // The stopwatch covers only the manager's script call, and the elapsed
                // milliseconds appear in the completion message.
                var stopwatch = new Stopwatch();
                stopwatch.Start();

                databaseManager.ExecuteScript(script, inTransaction);

                ApplicationContext.Log.Info(this.GetType(), logId,
                                            "Finished execution of '{0}' script. Execution has taken {1} ms.",
                                            scriptName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // Only one level of inner exception is added to the log text, as its type name and
                // message on a new line.
                var innerExc = ex.InnerException;

                string exResult = null;

                if (innerExc != null)
                {
                    exResult = string.Format("{0}INNER EXCEPTION: {1}: '{2}'",
                     System.Environment.NewLine,
                     innerExc.GetType().Name,
                     innerExc.Message);
                }

                // The failure is logged at Info level under the same log id. Then the bare throw
                // rethrows the original exception with its stack trace intact.
                ApplicationContext.Log.Info(this.GetType(), logId,
                                            "Failed to execute '{0}' script. EXCEPTION: {1}: '{2}'{3}",
                                            scriptName, ex.GetType().Name, ex.Message,
                                            exResult ?? string.Empty);

                throw;
            }
        }

        /// <summary>
        /// Executes the statements.
        /// </summary>
        /// <param name="statements">The statements.</param>
        /// <param name="throwException">if set to <c>true</c> [throw exception].</param>
        /// <param name="connector">The connector.</param>
        /// <param name="inTransaction">if set to <c>true</c> [in transaction].</param>
        /// <returns></returns>
        protected bool ExecuteStatements(IEnumerable<string> statements, bool throwException, IDatabaseConnector connector, bool inTransaction)
        {
            // The index starts at -1 and is incremented only for non-blank statements, so it
            // counts from 0 over those statements alone. For example, with "a", " " and "b", the
            // statement "b" is logged with index 1.
            var index = -1;

            IDbTransaction transaction = null;

            // A transaction exists only when inTransaction is true. Otherwise each statement that
            // succeeds stays applied even if a later one fails.
            if (inTransaction)
            {
                transaction = connector.BeginTransaction();
            }

            // Null, empty and whitespace-only entries are skipped before any execution.
            foreach (var textCommand in statements.Where(s => !string.IsNullOrWhiteSpace(s)))
            {
                index++;

                try
                {
                    connector.RunSqlVoid(textCommand, false, false);
                }
                catch (Exception ex)
                {
                    // The first failing statement ends the loop, and the open transaction is
                    // rolled back before anything is logged or thrown.
                    if (transaction != null)
                    {
                        transaction.RollbackTransaction();
                    }

                    // The failing statement is logged at debug level in its shortened form,
                    // together with its index.
                    ApplicationContext.Log.Debug(this.GetType(),
                                                2507,
                                                "ExecuteStatements(2): Failed to execute statement (index: {0}):\n{1}",
                                                index, textCommand.CutForLogging(), this.Provider);

                    // With throwException set, a RepositoryException is rethrown unchanged and any
                    // other exception is wrapped in one. Otherwise the caller gets false.
                    if (throwException)
                    {
                        if (ex is RepositoryException)
                        {
                            throw;
                        }

                        throw new RepositoryException(GetType(), ex, null);
                    }

                    return false;
                }
            }

            // The commit runs only after every non-blank statement succeeded. An input with no
            // non-blank statements commits an empty transaction and returns true.
            if (transaction != null)
            {
                transaction.CommitTransaction();
            }

            return true;
        }

        #endregion Internal helper methods

        #region Private utils

        /// <summary>
        /// Gets the update script internal.
        /// </summary>
        /// <param name="currentSchemaVersion">The current schema version.</param>
        /// <param name="requiredSchemaVersion">The required schema version.</param>
        /// <returns></returns>
        /// <exception cref="DatabaseSchemaUpdateException">
        /// </exception>
        private string GetUpdateScriptInternal(
            DatabaseVersion currentSchemaVersion,
            DatabaseVersion requiredSchemaVersion)
        {
            // UpdateScript takes priority. GetUpdateScript is given only the current version, so
            // the required version is enforced by the header checks below.
            string script = this.UpdateScript ??
                   this.GetUpdateScript(currentSchemaVersion);

            // The header is the first comment line found in the script, as read by
            // ReadUpdateScriptVersion.
            string updateVersion = this.ReadUpdateScriptVersion(script);

            if (string.IsNullOrEmpty(updateVersion))
            {
                throw new DatabaseSchemaUpdateException(this.GetType(),
                    SchemaUpdateErrorType.InvalidScriptFileVersion,
                    currentSchemaVersion,
                    requiredSchemaVersion);
            }

            Regex regex = new Regex(@"\d{1,}\.\d{1,}\.\d{1,}\.\d{1,}");

            if (!regex.IsMatch(updateVersion))
            {
                throw new DatabaseSchemaUpdateException(this.GetType(),
                   SchemaUpdateErrorType.InvalidScriptFileVersion,
                   currentSchemaVersion,
                   requiredSchemaVersion);
            }

            if (requiredSchemaVersion != new DatabaseVersion(updateVersion))
            {
                throw new DatabaseSchemaUpdateException(this.GetType(),
                    SchemaUpdateErrorType.InvalidScriptFileVersion,
                    currentSchemaVersion,
                    requiredSchemaVersion);
            }

            return script;
        }

        /// <summary>
        /// Reads the update script version.
        /// </summary>
        /// <param name="script">The script.</param>
        /// <returns></returns>
        private string ReadUpdateScriptVersion(string script)
        {
            // The method returns null when no comment line is found in the scanned lines.
            string updateVersion = null;

            string line = string.Empty;
            int i = 0;
            bool breakLoop = false;

            using (StringReader reader = new StringReader(script))
            {
                string current;

                // At most the first five lines are examined. A line counts only if "--" is its
                // very first text, because StartsWith is tested before any trimming.
                while ((current = reader.ReadLine()) != null && i < 5 && !breakLoop)
                {
                    if (current.StartsWith("--"))
                    {
                        line = current.Trim().Replace("--", string.Empty);
                        breakLoop = true;
                    }

                    i++;
                }

                reader.Close();
            }

            // The flag separates a found comment from none. A line of only "--" yields an empty
            // string, which the caller rejects just like a missing header.
            if (breakLoop)
            {
                updateVersion = line;
            }

            return updateVersion;
        }

        #endregion Private utils
    }
}
