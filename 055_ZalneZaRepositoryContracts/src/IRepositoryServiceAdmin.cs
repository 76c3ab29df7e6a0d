#region Using

using System;
using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Common;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Security;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Utils;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Service.Common;

#endregion

namespace ZalneZa.Repository.Contracts
{
    /// <summary>
    /// IRepositoryServiceAdmin service contract (repository registration management).
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IRepositoryServiceAdmin : IApplicationContract, IApplicationStateFullContract
    {
        /// <summary>
        /// Gets the registration information for the passed registration id.
        /// </summary>
        /// <param name="id">The registration id (RegId for management client).</param>
        /// <returns>RepositoryRegistrationAdminInfo.</returns>
        [OperationContract()]
        RepositoryRegistrationAdminInfo GetRegistration(ObjectId id);

        /// <summary>
        /// Adds a new repository registration.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <param name="adminInfo">The admin info.</param>
        /// <returns>
        /// The added repository registration admin info.
        /// </returns>
        [OperationContract()]
        RepositoryRegistrationAdminInfo AddRegistration(UserDescriptor descriptor, RepositoryRegistrationAdminInfo adminInfo);

        /// <summary>
        /// Updates the repository registration.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <param name="adminInfo">The repository registration admin info.</param>
        /// <param name="arguments">The update arguments.</param>
        /// <returns>The updated repository registration.</returns>
        [OperationContract]
        RepositoryRegistrationAdminInfo UpdateRegistration(UserDescriptor descriptor, RepositoryRegistrationAdminInfo adminInfo, RepositoryRegistrationSaveArguments arguments);

        /// <summary>
        /// Removes a repository registration.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <param name="registrationId">The registration id.</param>
        /// <returns>True if the registration was removed.</returns>
        [OperationContract()]
        bool RemoveRegistration(UserDescriptor descriptor, ObjectId registrationId);

        /// <summary>
        /// Updates the repository schema.
        /// </summary>
        /// <param name="id">The registration id (RegId for management client).</param>
        [OperationContract]
        void UpdateRepositorySchema(ObjectId id);

        /// <summary>
        /// Updates the repository schema with specified authentication.
        /// </summary>
        /// <param name="id">The registration id (RegId for management client).</param>
        /// <param name="authentication">The authentication data.</param>
        [OperationContract]
        void UpdateRepositorySchemaWithSimpleAuthentication(ObjectId id, AuthenticationContext authentication);

        /// <summary>
        /// Creates the repository schema.
        /// </summary>
        /// <param name="descriptor">The user descriptor for authentication.</param>
        /// <param name="id">The registration id (RegId for management client).</param>
        /// <param name="createDescriptor">The create descriptor.</param>
        [OperationContract]
        void CreateRepositorySchema(UserDescriptor descriptor, ObjectId id, CreateDatabaseDescriptor createDescriptor);

        /// <summary>
        /// Create repository schema embedded in a distributed transaction with suspended ajax requests and updated ALEA views after database creation.
        /// </summary>
        /// <param name="descriptor">The user descriptor.</param>
        /// <param name="createDatabaseDescriptor">The create database descriptor.</param>
        [OperationContract]
        void CreateRepositorySchemaEx(UserDescriptor descriptor, CreateDatabaseDescriptor createDatabaseDescriptor);

        /// <summary>
        /// Deletes the repository content.
        /// </summary>
        /// <param name="descriptor">The user descriptor for authentication.</param>
        /// <param name="id">The registration id (RegId for management client).</param>
        /// <param name="dropDescriptor">The drop schema descriptor.</param>
        [OperationContract]
        void DeleteRepositorySchema(UserDescriptor descriptor, ObjectId id, DropDatabaseDescriptor dropDescriptor);

        /// <summary>
        /// Drops the complete repository database.
        /// </summary>
        /// <param name="descriptor">The user descriptor for authentication.</param>
        /// <param name="dropDescriptor">The drop schema descriptor.</param>
        [OperationContract]
        void DropRepositorySchema(UserDescriptor descriptor, DropDatabaseDescriptor dropDescriptor);

        /// <summary>
        /// Gets the database schema status for the repository.
        /// </summary>
        /// <param name="descriptor">The user descriptor for authentication.</param>
        /// <param name="id">The registration id (RegId for management client).</param>
        /// <returns>
        /// The database schema status descriptor.
        /// </returns>
        [OperationContract]
        RepositorySchemaStatusDescriptor GetDatabaseSchemaStatus(UserDescriptor descriptor, ObjectId id);

        /// <summary>
        /// Gets the database schema status from the passed connection informations.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>
        /// The database schema status descriptor.
        /// </returns>
        [OperationContract]
        RepositorySchemaStatusDescriptor GetDatabaseSchemaStatusFromConnection(ConnectionStringPacket connection); 

        /// <summary>
        /// Gets the installed SSO providers.
        /// </summary>
        /// <param name="descriptor">The user descriptor for authentication.</param>
        /// <returns>All installed SSO providers follows the CAS Authentication System.</returns>
        [OperationContract]
        List<AuthenticationSystem> GetInstalledSsoProviders(UserDescriptor descriptor);

        /// <summary>
        /// Applies the user management link.
        /// </summary>
        /// <param name="repositoryId">The repository id.</param>
        [OperationContract]
        void ApplyUserManagementLink(ObjectId repositoryId);

        /// <summary>
        /// Resets the user management link.
        /// </summary>
        /// <param name="repositoryId">The repository id.</param>
        /// <param name="providerId">The provider id.</param>
        /// <param name="userName">Name of the user.</param>
        /// <param name="password">The password.</param>
        [OperationContract]
        void ResetUserManagementLink(ObjectId repositoryId, ObjectId providerId, String userName, SecuredString password);

        /// <summary>
        /// Updates the repository descriptor.
        /// </summary>
        /// <param name="descriptor">The repository descriptor.</param>
        [OperationContract]
        void UpdateRepositoryDescriptor(RepositoryDescriptor descriptor);
        
        /// <summary>
        /// Tries to connect with the specified connection string packet. On success the connection will shutdown.
        /// </summary>
        /// <param name="connection">The connection string packet.</param>
        /// <returns>True on success otherwise to exception is thrown.</returns>
        [OperationContract]
        bool TryConnection(ConnectionStringPacket connection);

        /// <summary>
        /// Gets the repository mode.
        /// </summary>
        /// <param name="connection">The connection string packet.</param>
        /// <returns>The repository mode.</returns>
        [OperationContract]
        RepositoryMode GetRepositoryMode(ConnectionStringPacket connection);

        /// <summary>
        /// Sets the repository mode.
        /// </summary>
        /// <param name="connection">The connection string packet.</param>
        /// <param name="mode">The mode.</param>
        /// <returns>True if successful, otherwise false, if the repository mode is locked.</returns>
        [OperationContract]
        bool SetRepositoryMode(ConnectionStringPacket connection, RepositoryMode mode);

        /// <summary>
        /// Gets the compatibility error occurs on connection string and repository version setup.
        /// </summary>
        /// <param name="connection">The connection string packet.</param>
        /// <returns>The compatibility error type of current connection string.</returns>
        [OperationContract]
        CompatibilityErrorType GetCompatibilityError(ConnectionStringPacket connection);
    }
}
