using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Connector;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Core.Authentication;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Registers an authenticated user: in the sign-on store (its sso user, linked to the authorization objects
    /// its authentication gave) and in the repository (its internal user and the official authorization object
    /// the user acts as). A user registered before keeps its ids.
    /// </summary>
    internal class UserRegisterer
    {
        private readonly RepositoryBase _repository;
        private string _authorizationObjects = string.Empty;

        public UserRegisterer(RepositoryBase repository)
        {
            ArgumentValidator.IsNotNull("repository", repository);
            _repository = repository;
        }

        public ObjectId InternalUserId { get; private set; }

        public ObjectId InternalSsoUserId { get; private set; }

        public ObjectId OfficialUserId { get; private set; }

        public void RegisterSso(string identifier, IEnumerable<ObjectId> authorizationObjectIds)
        {
            ArgumentValidator.IsNotNullOrEmpty("identifier", identifier);
            _authorizationObjects = string.Join(";", (authorizationObjectIds ?? Enumerable.Empty<ObjectId>()).Select(id => id.ToString()));

            var connector = _repository.SsoConnector;
            InternalSsoUserId = FindUser(connector, "Name", identifier) ?? connector.RegisterInternalSsoUser(identifier, _authorizationObjects, ObjectId.NewId());
        }

        public void Register(AuthenticationTicket ticket, string repositoryName)
        {
            ArgumentValidator.IsNotNull("ticket", ticket);

            var connector = _repository.Connector;
            InternalUserId = FindUser(connector, "Name", ticket.Identifier)
                ?? connector.RegisterInternalUser(ticket.Identifier, _authorizationObjects, ObjectId.NewId(), ticket.SsoProviderType);

            var official = connector.RunSqlScalar("select IDAuthObj from cUser where IDUser = {0}", InternalUserId.ToString());
            OfficialUserId = official == null || official is System.DBNull
                ? connector.RegisterOfficialUser(ticket.Identifier, ticket.Name, ObjectId.NewId(), ticket.SsoProviderUserType, ticket.Name, ticket.SsoProviderType, InternalUserId)
                : ObjectId.Parse(official.ToString());
        }

        /// <summary>
        /// The repository user that stands for an authorization object (a user or a group), registered first if it is not yet.
        /// </summary>
        public ObjectId RegisterAuthorizationObject(UserAuthentication userAuth, ObjectId authorizationObjectId)
        {
            ArgumentValidator.IsNotNull("userAuth", userAuth);
            ArgumentValidator.IsNotNullOrEmpty("authorizationObjectId", authorizationObjectId);

            var connector = _repository.Connector;
            return FindUser(connector, "IDAuthObj", authorizationObjectId.ToString().ToUpperInvariant())
                ?? connector.RegisterInternalAuthorizationObject(authorizationObjectId, authorizationObjectId.ToString(), userAuth.AuthenticationProvider);
        }

        private static ObjectId FindUser(IDatabaseConnector connector, string column, string value)
        {
            var id = connector.RunSqlScalar("select IDUser from cUser where " + column + " = {0}", value);
            return id == null || id is System.DBNull ? null : ObjectId.Parse(id.ToString());
        }
    }
}
