/*
 * Test fixture that owns one throwaway PostgreSQL repository database and connects to it the way a
 * host would. The constructor sets the system user's password, ensures a user context exists, and
 * builds a registration for the database. It then builds a RepositoryAccessFactory that uses this
 * object as its registration provider. Connect logs on as the system user, and Dispose disposes
 * the database object.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.PostgreSql.Tests;

namespace ZalneZa.Repository.Core.Tests
{
    /// <summary>
    /// A fresh PostgreSQL repository registered under one id, whose system user "System" has the
    /// password an installation gave it, and the engine's factory to connect to it.
    /// </summary>
    public sealed class Repository : IDisposable, IRepositoryRegistrationProvider
    {
        public const string SystemUser = "System";
        public const string SystemPassword = "Sys-Pass-2026";

        private readonly RepositoryDatabase _database = new RepositoryDatabase();

        public Repository()
        {
            using (var connector = _database.CreateConnector())
            {
                // Replaces the stored password with one coded from the user name and
                // SystemPassword, so Connect succeeds with SystemPassword and refuses any other
                // password.
                connector.RunSqlVoid("update oSsoUser set Password = {0} where Name = {1}", Cryptography.CodePassword(SystemUser, SystemPassword, true, null), SystemUser);
            }

            // The in-process host's user context, as the repository service provider makes it.
            if (!UserContext.IsValid)
                new RepositoryUserContext(true);

            // Registration is assigned before Factory is created, so lookups through
            // GetRegistration already find it.
            Registration = new RepositoryRegistrationAdminInfo(ObjectId.NewId(), _database.Name, null)
            {
                UniqueName = _database.Name,
                Connection = RepositoryDatabase.Builder(_database.Name).Pack()
            };
            Factory = new RepositoryAccessFactory(this, null);
        }

        public RepositoryRegistrationAdminInfo Registration { get; private set; }

        public RepositoryAccessFactory Factory { get; private set; }

        public RepositoryConnectionResult Connect(string password)
        {
            // Callers pass plain text; the password is encrypted before it goes into the
            // descriptor.
            return Factory.ConnectRepository(new RepositoryConnectionDescriptor(Registration.Id, SystemUser, Cryptography.Encrypt(password)));
        }

        public RepositoryRegistrationAdminInfo GetRegistration(ObjectId repositoryId)
        {
            // Only the fixture's own registration id resolves; any other id yields null.
            return repositoryId == Registration.Id ? Registration : null;
        }

        public RepositoryConnectionResult ConnectRepository(RepositoryConnectionDescriptor connectionDescriptor)
        {
            return Factory.ConnectRepository(connectionDescriptor);
        }

        public void DisconnectRepository(ObjectId registrationId)
        {
        }

        public void Dispose()
        {
            _database.Dispose();
        }
    }
}
