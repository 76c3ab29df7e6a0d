using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Connector;
using Xunit;
using ObjectDescriptor = ZalneZa.Repository.Common.Metadata.ObjectDescriptor;

namespace ZalneZa.Repository.PostgreSql.Tests
{
    /// <summary>
    /// The PostgreSQL storage driver, loaded by name, on a repository its schema administration
    /// creates in a fresh database for this class.
    /// </summary>
    public class PostgreSqlDriverTests : IClassFixture<RepositoryDatabase>
    {
        /// <summary>
        /// Permission ids used as fixed keys in the cperm rows and compared with what Permissions
        /// and SsoPermissions return; RepositoryPermissionType is the type filter passed to
        /// Permissions.
        /// </summary>
        private static readonly ObjectId RepositoryPermissionType = new ObjectId("c48801c7-21a2-4ed5-9cd5-c3dd7bf0cf1f");
        private static readonly ObjectId AdministerCos = new ObjectId("f79bfbc2-d0a9-4968-81c1-72779697845e");
        private static readonly ObjectId LogOnAs = new ObjectId("9269b6eb-da07-4966-8b2d-dc91aa876693");

        /// <summary>
        /// Shared by all facts, so tables and functions created by one fact stay in the database
        /// for the ones that run after it.
        /// </summary>
        private readonly RepositoryDatabase _repository;

        public PostgreSqlDriverTests(RepositoryDatabase repository)
        {
            _repository = repository;
        }

        [Fact]
        public void SchemaAdministrationCreatesARepositoryReportsItsVersionAndRefusesOthers()
        {
            using (var connector = _repository.CreateConnector())
            {
                connector.VerifyRepository();
                // The fixture creates the schema at exactly 1.14.1.1. DbDate comes from the
                // database clock, and it must be no more than five minutes behind local UTC.
                Assert.Equal(new DatabaseVersion(1, 14, 1, 1), connector.DatabaseSchemaVersion);
                Assert.False(ObjectId.IsNullOrEmpty(connector.RepositoryId));
                Assert.True(connector.DbDate > DateTime.UtcNow.AddMinutes(-5));
            }

            var version = new DatabaseVersion(1, 14, 1, 1);
            using (var admin = RepositoryDatabase.CreateSchemaAdministration())
            {
                // An update whose source and target versions are equal is refused with SameSchema
                // rather than treated as a no-op.
                var same = Assert.Throws<DatabaseSchemaUpdateException>(() => admin.UpdateRepository(RepositoryDatabase.Builder(_repository.Name), version, version));
                Assert.Equal(SchemaUpdateErrorType.SameSchema, same.ErrorType);

                // A database without the repository schema is no repository.
                Assert.Throws<UnknownDatabaseStructureException>(() => admin.UpdateRepository(RepositoryDatabase.Builder("postgres"), new DatabaseVersion(1, 13, 0, 0), version));
            }
        }

        [Fact]
        public void ConnectorRegistersUsersWithAuthorizationObjectsAndListsTheirPermissions()
        {
            using (var connector = _repository.CreateConnector())
            {
                var group = ObjectId.NewId();
                var account = ObjectId.NewId();
                // Both tables get the ids in the same upper-case text form. The group is granted
                // AdministerCos and the account is granted LogOnAs.
                connector.RunSqlVoid(string.Format("insert into cauthobj (idauthobj, name) values ('{0}', 'Planners'), ('{1}', 'DOMAIN\\ann')", group.ToString().ToUpper(), account.ToString().ToUpper()));
                connector.RunSqlVoid(string.Format("insert into cperm (idauthobj, idpermission) values ('{0}', '{1}'), ('{2}', '{3}')",
                    group.ToString().ToUpper(), AdministerCos.ToString().ToUpper(), account.ToString().ToUpper(), LogOnAs.ToString().ToUpper()));

                // The internal user holds both authorization objects, given as one
                // semicolon-separated string. The SSO user holds only the account.
                var user = connector.RegisterInternalUser("ann", group + ";" + account, ObjectId.NewId(), ObjectId.Empty);
                var ssoUser = connector.RegisterInternalSsoUser("sso-ann", account.ToString(), ObjectId.NewId());

                Assert.True(connector.HasPermission(AdministerCos, user));
                Assert.False(connector.HasPermission(AdministerCos, ssoUser));
                // The user also holds the account's LogOnAs, yet only AdministerCos comes back, so
                // Permissions returns only the permissions of the given type.
                Assert.Equal(new[] { AdministerCos }, connector.Permissions(RepositoryPermissionType, user));
                Assert.Equal(new[] { LogOnAs }, connector.SsoPermissions(ssoUser));
                Assert.True(connector.HasSsoPermission(LogOnAs, ssoUser));

                // A second user under the same id, and a user with an authorization object the
                // repository does not hold, come back as the repository's own database errors.
                var duplicate = Assert.Throws<RepositoryDatabaseException>(() => connector.RegisterInternalSsoUser("sso-bob", account.ToString(), ssoUser));
                // The third argument reuses ssoUser's id, which the database rejects as an
                // existing id.
                Assert.Equal(RepositoryDatabaseExceptionType.ObjectIdExisting, duplicate.ErrorType);
                // The new id matches no cauthobj row, so registering this user fails.
                Assert.Throws<RepositoryDatabaseException>(() => connector.RegisterInternalUser("carl", ObjectId.NewId().ToString(), ObjectId.NewId(), ObjectId.Empty));
            }
        }

        [Fact]
        public void EngineSelectsGiveTheirWhereClauseToTheObjectTypeProcedure()
        {
            using (var connector = _repository.CreateConnector())
            {
                // A select procedure of an object type as the engine calls it (its version select, ListVersion).
                connector.RunSqlVoid("create function t_select_version(p_querydef varchar, p_with_lazy_fields integer, p_return_type integer) " +
                    "returns table (querydef varchar, lazy integer) language sql as $$ select p_querydef, p_with_lazy_fields $$", false, false);
                // The function echoes its first two arguments, so the row shows that the connector
                // passes the where clause first and the loading type second.
                var parameter = new SpParameter(StoredProcedureType.ListVersion, false, "Name = 'SALES'") { LoadingType = DataLoadingType.EagerLoading };
                var row = connector.CallSpToRows("t_select_version", null, ref parameter).Single();
                Assert.Equal("Name = 'SALES'", row[0]);
                Assert.Equal((int)DataLoadingType.EagerLoading, Convert.ToInt32(row[1]));
            }
        }

        [Fact]
        public void BulkLoadPassesOnAProcedureErrorAndStillDestroysTheBulk()
        {
            using (var connector = _repository.CreateConnector())
            {
                // The bulk procedures as the engine calls them: loading one object type fails.
                connector.RunSqlVoid("create table t_destroyed (idbulkload varchar(36))", false, false);
                // bulk_load_perform raises on every call, so loading the first object type fails.
                // bulk_load_destroy records each bulk id it receives in t_destroyed.
                connector.RunSqlVoid("create function bulk_load_perform(p_idbulkload varchar, p_rank integer) returns table (id varchar) " +
                    "language plpgsql as $$ begin raise exception 'bulk % rank % failed', p_idbulkload, p_rank; end $$", false, false);
                connector.RunSqlVoid("create function bulk_load_destroy(p_idbulkload varchar) returns void " +
                    "language sql as $$ insert into t_destroyed values (p_idbulkload) $$", false, false);
                var bulkId = ObjectId.NewId();
                var loaded = new List<ArrayList>();

                // Because perform fails, the row converter and the data callback never receive a
                // row, and loaded stays empty.
                Assert.ThrowsAny<Exception>(() => connector.LoadDataInBulk(bulkId, new List<ObjectDescriptor> { ObjectDescriptors.ProjectOrModelRole },
                    type => row => new ArrayList { row[0] }, (type, index, data) => loaded.Add(data)));
                Assert.Empty(loaded);
                // Exactly one t_destroyed row for this bulk id shows that destroy ran once even
                // though the load threw.
                Assert.Equal(1L, Convert.ToInt64(connector.RunSqlScalar("select count(*) from t_destroyed where idbulkload = {0}", bulkId.ToString())));
            }
        }

        [Fact]
        public void ConnectorReportsARefusedLoginAndAnUnknownDatabase()
        {
            var wrongPassword = RepositoryDatabase.Builder(_repository.Name);
            wrongPassword.Password = "not-the-password";
            var unknownDatabase = RepositoryDatabase.Builder("zz_no_such_repository");

            // Connect builds the connector and calls Init, so the failed login surfaces as
            // DatabaseAuthenticationException during Init.
            Assert.Throws<DatabaseAuthenticationException>(() => Connect(wrongPassword.GetFull()));
            Assert.Throws<DatabaseNotExistException>(() => Connect(unknownDatabase.GetFull()));
        }

        /// <summary>
        /// Loads the connector class by name the same way the fixture does, but keeps nothing. An
        /// exception from Init propagates out of the using block, which still disposes the
        /// connector.
        /// </summary>
        private static void Connect(string connectionString)
        {
            using (var connector = RepositoryDatabase.Driver.CreateObjectByClassName<IDatabaseConnector>("ZalneZa.Repository.PostgreSql.PostgreSqlConnector", false, true, connectionString, false, null))
            {
                connector.Init();
            }
        }
    }
}
