/*
 * Base for jobs that work inside a named repository. Its adjuster makes the repository name, user
 * and password mandatory arguments. Connect looks up the registration by name, opens the
 * repository, turns on unique names and authenticates through the basic SSO provider. It returns
 * the authenticated metadata or throws an AdminToolsException with a distinct code for each
 * failure: 2001 for failed authentication, 2003 when the repository cannot be opened, and 2004 for
 * an unknown name.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Security;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Common;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Sso;
using ZalneZa.Repository.Common.Metadata;

namespace SolviTix.Repository.AdminTools.Jobs
{
    /// <summary>
    /// Base for job working with repository 
    /// </summary>
    abstract class RepositoryJob : AdminToolsBaseJob
    {
        private readonly RepositoryArgumentsAdjuster _argumentsAdjuster;

        protected RepositoryJob()
        {
            _argumentsAdjuster = new RepositoryArgumentsAdjuster(this);
        }


        /// <summary>
        /// Connects to repository 
        /// </summary>
        /// <param name="arguments"> Have at least entry for <see cref="RepositoryNameArg"/> and <see cref="RepositoryUserArg"/> </param>
        /// <exception cref="AdminToolsException"> If repository was not found</exception>
        protected IRepositoryMetadata Connect(IArgumentProvider arguments)
        {
            string userId = arguments.GetValue(RepositoryUserArg.ID);
            string password = arguments.GetArgument<RepositoryPasswordArg>().Password;
            // The name defaults to null when the argument is absent; the registration lookup then
            // decides how that is handled.
            string repositoryName = arguments.GetValue(RepositoryNameArg.ID, null);

            Logger.Debug("Logging to repository '{0}'...", repositoryName);
            var manager = ApplicationContext.Manager;
            IRepositoryRegistration registration = manager.Registrations[repositoryName];
            IRepositoryMetadata retval;
            if (registration != null)
            {
                IRepository repository = manager.GetRepository(registration);
                if (repository != null)
                {
                    // This flag is set before authentication, on the repository object that the
                    // returned metadata comes from.
                    repository.CreateUniqueNames = true;
                    // Only the basic authentication system is used here, with the user and
                    // password taken from the arguments.
                    ISsoProvider ssoProvider = repository.SsoProviders[AuthenticationSystems.Basic];
                    retval = repository.Authenticate(ssoProvider, userId, password, null);
                    // A null result from Authenticate means the credentials were rejected.
                    if (retval != null)
                        Logger.Debug("Logging to repository '{0}'... ok", repositoryName);
                    else
                        throw new AdminToolsException(GetType(), 2001, "Logging to repository '{0}'... failed. Authentication failed. Username:{1}",
                                           repositoryName, userId);
                }
                else
                {
                    throw new AdminToolsException(GetType(), 2003, "Logging to repository '{0}'... failed. Cannot connect repository.", repositoryName);
                }
            }
            else
            {
                // The message lists every registered name, separated by commas. Example:
                // registrations "A" and "B" produce "A, B"; with none, the list is empty.
                var repoList = new System.Text.StringBuilder();
                foreach (var repository in manager.Registrations)
                {
                    if (repoList.Length != 0)
                        repoList.Append(", ");
                    repoList.Append(repository.Name);
                }
                throw new AdminToolsException(GetType(), 2004, "Logging to repository '{0}'... failed. No such a repository. Available repositories: {1}", repositoryName, repoList.ToString());
            }

            // This point is reached only after successful authentication, so the returned value is
            // never null.
            return retval;
        }

        protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            base.FillArguments(mandatoryArgs, optionalArgs);
            // Calling base first keeps the inherited arguments, and the adjuster then adds the
            // three repository arguments.
            _argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
        }


        protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
            _argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
        }
    }

}
