/*
 * Runs the update-repository job: it looks up the named repository registration and logs in with
 * the given user and password. A successful login is treated as proof that the schema is current.
 * When login fails with the unsupported-database-version exception, it checks the server version
 * and the script file's version header. It then runs the script against the registration's
 * database. The checks report failure by setting Result and then throwing.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using SolviTix.Repository.AdminTools.Arguments;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Help;
using AlnoLix.Global;
using AlnoLix.ServerLibrary;
using AlnoLix.Tools;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs
{
    class RepositoryUpdateJob : Job
    {
        public static readonly JobId ID = JobId.Create("update-repository");

        protected override IEnumerable<string> AlternateNames
        {
            get
            {
                return altNames;
            }
        }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                return mandatoryArgs;
            }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                return EmptyArgList;
            }
        }

        public override string HelpDescription
        {
            get
            {
                return "Updates repository using specified script file(s). "
                    + "Login/password are used to verify you are allowed to do so.";
            }
        }

        public override ZalneZa.Common.ConsoleTools.Help.GroupId Group
        {
            get
            {
                return KnownGroups.Repository;
            }
        }

        private static readonly string[] altNames = new[]{"UpdateRepository"};
        private static readonly IEnumerable<ArgId> mandatoryArgs 
            = new[]
            {
                RepositoryNameArg.ID,
                RepositoryUserArg.ID,
                RepositoryPasswordArg.ID,
                ScriptFileArg.ID
            };

        /// <summary>
        /// Looks in machine configuration first and falls back to user configuration, so a machine
        /// registration wins when both share the name. Returns null when neither has it.
        /// </summary>
        private AlnoLix.Tools.Configuration.IRepositoryRegistration Repository
        {
            get
            {
                var reponame = GetValue(RepositoryNameArg.ID);
                var repo = DWCoreConfiguration.Singleton.MachineConfiguration.Registrations[reponame];
                if (repo == null)
                    repo = DWCoreConfiguration.Singleton.UserConfiguration.Registrations[reponame];
                return repo;
            }
        }

        private Repository.AdminTools.Jobs.SqlExec.RepositoryCreator _creator;

        private static string ExpectedSchemaVersion
        {
            get
            {
                return DWCoreDefinition.DatabaseVersion.SchemaVersion;
            }
        }

        protected override void DoExecute()
        {
            var repo = Repository;
            if (repo != null)
            {
                var userName = GetValue(RepositoryUserArg.ID);
                var password = GetArgument<RepositoryPasswordArg>().Password;
                var root = new Root();
                try
                {
                    // Login doubles as the version check: only the unsupported-version exception
                    // leads to an update, and any other failure becomes a failure result.
                    root.Login(repo.Name, userName, password);
                    //logout
                    root.Logout();
                    //up to date:
                    Result = new SuccessResult("Repository '{0}' is up to date", repo.Name);
                }
                catch (DWCoreNotSupportedDatabaseVersionException)
                {
                    // An exception thrown in this block, including the bare ones from the checks,
                    // is not handled by the following catch clause. It leaves DoExecute with
                    // Result already set to the check's failure.
                    CheckServerVersionSupported(repo.Database);
                    CheckScriptFileVersionSupported();
                    Update(repo.Database);
                    Result = new SuccessResult("Repository '{0}' was successfully updated.", repo.Name);
                }
                catch (Exception ex)
                {
                    Result = new FailureResult(ex);
                }
            }
            else
            {
                Result = new FailureResult("There is no such repository: '{0}'.", GetValue(RepositoryNameArg.ID));
            }
        }

        private void CheckServerVersionSupported(IRepositoryDatabase db)
        {
            // Uses a separate administration object built from the registration's connection
            // string and provider type, not from the job's arguments.
            var admin = AlnoLix.ServerLibrary.Administration.DatabaseAdministration(db.ConnectionString, db.Type, string.Empty);
            if (!admin.IsVersionSupported)
            {
                Result = new FailureResult("Unsupported server version: {0}", admin.Version);
                // The bare exception carries no message; the failure text is in Result.
                throw new Exception();
            }
        }

        private void CheckScriptFileVersionSupported()
        {
            var actualVersion = GetScriptVersion();
            var expectedVersion = ExpectedSchemaVersion;
            if (expectedVersion.Length == 3)
                expectedVersion += ".0.0";
            var expectedParts = expectedVersion.Split('.');
            var actualParts = actualVersion.Split('.');
            bool state = true;
            for (int i = 0; i < 4; ++i)
            {
                if (int.Parse(actualParts[i]) > int.Parse(expectedParts[i]))
                    break;
                if (int.Parse(actualParts[i]) < int.Parse(expectedParts[i]))
                {
                    state = false;
                    break;
                }
            }
            if (!state)
            {
                Result = new FailureResult("Script file is not of expected version: {0}", expectedVersion);
                throw new Exception();
            }
        }

        private string GetScriptVersion()
        {
            var scriptFile = GetValue(ScriptFileArg.ID);
            var version = string.Empty;
            // Only the first five lines are examined. The first one starting with -- gives the
            // version, with the prefix and surrounding spaces removed; if none does, an empty
            // string is returned.
            using (var stream = new System.IO.StreamReader(scriptFile))
            {
                var index = 0;
                string line;
                while ((line = stream.ReadLine()) != null && index < 5)
                {
                    if (line.StartsWith("--"))
                    {
                        version = line.Substring(2).Trim();
                        break;
                    }
                    ++index;
                }
            }
            return version;
        }

        private void Update(IRepositoryDatabase db)
        {
            // Runs the same script file whose header version was just checked, on a new
            // administration object for the registration's database.
            var scriptFile = GetValue(ScriptFileArg.ID);
            var admin = AlnoLix.ServerLibrary.Administration.DatabaseAdministration(db.ConnectionString, db.Type, string.Empty);
            admin.ExecuteNonQueries(scriptFile, true);
        }

    }
}
