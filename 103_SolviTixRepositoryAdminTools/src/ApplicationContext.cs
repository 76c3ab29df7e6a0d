/*
 * Sets up the console application context for the repository admin tools. It registers with the
 * base context as a repository console application, applies an optional log level from the command
 * line, and creates the client configuration and repository manager. The static properties reach
 * these objects through the base Instance, so they work only once this context has been
 * constructed and is the current instance. Registrations asks the manager for its registration
 * service on every access.
 */
using ZalneZa.Common;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Log;
using ZalneZa.Common.Console.Log.Arguments;
using ZalneZa.Common.Service;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.OldClient;
using ZalneZa.Repository.OldClient.Log;
using ZalneZa.Repository.OldClient.Service;

namespace SolviTix.Repository.AdminTools
{
    public class ApplicationContext :
        ZalneZa.Common.Application.ApplicationContext
    {
        private readonly ClientConfiguration _configuration;
        private readonly RepositoryManager _manager;

        public ApplicationContext(
            LogMode mode,
            IArgumentProvider logArguments)
            : base(
                Applications.Get(ApplicationRealm.Repository, ApplicationType.Console),
                new RepositoryLog(mode),
                false)
        {
            ArgumentValidator.IsNotNull("logArguments", logArguments);

            // Without the log-level argument, the RepositoryLog keeps the level it starts with.
            if (logArguments.IsPresent(LogLevelArg.ID))
            {
                ZalneZa.Common.Console.Log.LogLevel consoleLevel = logArguments.GetArgument<LogLevelArg>().FirstItem;
                ZalneZa.Log.LogLevel logLevel = Convert(consoleLevel);

                // The cast relies on Log being the RepositoryLog passed to the base constructor.
                var repositoryLog = (RepositoryLog)Log;
                repositoryLog.SetLogLevel(logLevel);
            }

            // The callback and the manager refer to each other: the configuration takes the
            // callback, the manager takes the configuration, and only then can the callback be
            // given the manager.
            var clientCallback = new OldClientCallback();
            _configuration =
                new ClientConfiguration(clientCallback);
            _manager =
                new RepositoryManager(_configuration);
            clientCallback.Manager = _manager;
        }

        protected override string RegistryRootPath
        {
            get { return null; }
        }

        /// <summary>
        /// Hides the base member; the cast throws InvalidCastException if Instance is another
        /// context type.
        /// </summary>
        public static new RepositoryManager Manager
        {
            get { return ((ApplicationContext)Instance)._manager; }
        }

        public static new ClientConfiguration Configuration
        {
            get { return ((ApplicationContext)Instance)._configuration; }
        }

        /// <summary>
        /// Performs a fresh service lookup each time; no reference is cached here.
        /// </summary>
        public static IRepositoryRegistrationsEx Registrations
        {
            get
            {
                IRepositoryRegistrationsEx registrations =
                    Manager.Service<IRepositoryRegistrationsEx>();
                return registrations;
            }
        }

        /// <summary>
        /// Maps each console level to the log level of the same name. Any other value throws.
        /// </summary>
        private static ZalneZa.Log.LogLevel Convert(LogLevel consoleLevel)
        {
            ZalneZa.Log.LogLevel logLevel;

            switch (consoleLevel)
            {
                case LogLevel.Critical:
                    logLevel = ZalneZa.Log.LogLevel.Critical;
                    break;

                case LogLevel.Error:
                    logLevel = ZalneZa.Log.LogLevel.Error;
                    break;

                case LogLevel.Warn:
                    logLevel = ZalneZa.Log.LogLevel.Warn;
                    break;

                case LogLevel.Info:
                    logLevel = ZalneZa.Log.LogLevel.Info;
                    break;

                case LogLevel.Debug:
                    logLevel = ZalneZa.Log.LogLevel.Debug;
                    break;

                default:
                    throw new AdminToolsException(
                        typeof(ApplicationContext),
                        "Unsupported {0}: '{1}'",
                        typeof(LogLevel).FullName, consoleLevel);
            }
            return logLevel;
        }
    }
}
