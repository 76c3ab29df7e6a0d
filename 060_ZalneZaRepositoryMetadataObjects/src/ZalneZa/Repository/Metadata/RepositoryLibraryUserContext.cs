using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Cache;
using ZalneZa.Repository.Metadata.ContentPackages;
using ZalneZa.Repository.Metadata.Sso;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// The user context of the library: for each repository (by registration id) the user that
    /// authenticated on it, with his metadata root, permissions cache, transaction and open
    /// content-package sessions.
    /// </summary>
    internal static class RepositoryLibraryUserContext
    {
        private static readonly object SyncRoot = new object();
        private static readonly Dictionary<ObjectId, Repository> Repositories = new Dictionary<ObjectId, Repository>();
        private static readonly List<ContentPackageSession> ContentPackageSessions = new List<ContentPackageSession>();

        /// <summary>
        /// Gets or sets whether the library runs inside the repository service rather than in a client.
        /// </summary>
        public static bool IsService { get; set; }

        /// <summary>
        /// Gets or sets the registration id of the repository worked on last.
        /// </summary>
        public static ObjectId CurrentRepository { get; set; }

        public static UserDescriptor GetRepositoryUser(ObjectId registrationId)
        {
            var repository = GetRepository(registrationId);
            return repository == null || repository.Authentication == null ? null : repository.Authentication.User;
        }

        public static IRepositoryMetadata GetRepositoryMetadata(ObjectId registrationId)
        {
            var repository = GetRepository(registrationId);
            return repository == null ? null : repository.Metadata;
        }

        public static UserPermissionsCache GetPermissionsCache(ObjectId registrationId)
        {
            var repository = GetRepository(registrationId);
            return repository == null ? null : repository.UserPermissionsCache;
        }

        public static Transaction GetRepositoryTransaction(ObjectId registrationId)
        {
            var repository = GetRepository(registrationId);
            return repository == null ? null : repository.Transaction;
        }

        public static void RegisterContentPackageSession(ContentPackageSession session)
        {
            lock (SyncRoot)
                ContentPackageSessions.Add(session);
        }

        public static void UnregisterContentPackageSession(ContentPackageSession session)
        {
            lock (SyncRoot)
                ContentPackageSessions.Remove(session);
        }

        /// <summary>
        /// Authenticates the user on the repository through the SSO provider; a refused log-on is
        /// handed to the callback, which may give other credentials for another attempt.
        /// </summary>
        public static IRepositoryMetadata Authenticate(Repository repository, ISsoProvider ssoProvider, string userName, string password, IAuthenticationCallback callback)
        {
            ArgumentValidator.IsNotNull("repository", repository);
            ArgumentValidator.IsNotNull("ssoProvider", ssoProvider);
            while (true)
            {
                AuthenticationResult result;
                try
                {
                    result = repository.Data.Authenticate(ssoProvider.Type.Id, new AuthenticationContext(userName, password), null);
                }
                catch (AccountDisabledException ex)
                {
                    if (callback != null)
                        callback.OnAccountDisabled(ex);
                    throw;
                }
                catch (BadLoginCountException ex)
                {
                    if (callback != null)
                        callback.OnBadLoginCount(ex);
                    throw;
                }
                catch (AuthenticationException ex)
                {
                    if (callback != null && callback.OnAuthentificationFailed(repository.Registration, ex, ref ssoProvider, ref userName, ref password))
                        continue;
                    throw;
                }
                repository.Authentication = result.UserAuthentication;
                var metadata = new RepositoryMetadata(repository);
                repository.Metadata = metadata;
                repository.UserPermissionsCache = new UserPermissionsCache(metadata);
                repository.SessionData = new UserSessionData(metadata);
                lock (SyncRoot)
                    Repositories[repository.Registration.Id] = repository;
                CurrentRepository = repository.Registration.Id;
                return metadata;
            }
        }

        /// <summary>
        /// Ends the user's context on the repository: its open content-package sessions are closed.
        /// </summary>
        public static void Logoff(Repository repository)
        {
            List<ContentPackageSession> sessions;
            lock (SyncRoot)
            {
                Repositories.Remove(repository.Registration.Id);
                sessions = ContentPackageSessions.FindAll(s => s.Metadata.Repository == repository);
            }
            sessions.ForEach(s => s.Close());
            if (repository.SessionData != null)
                repository.SessionData.Dispose();
        }

        private static Repository GetRepository(ObjectId registrationId)
        {
            Repository repository;
            lock (SyncRoot)
                Repositories.TryGetValue(registrationId, out repository);
            return repository;
        }
    }
}
