/*
 * Drives DatabaseConnectorBase against real PostgreSQL tables through a minimal Connector
 * subclass. WithTables drops and recreates the setting, store and row tables, seeds them, hands a
 * fresh connector to the test, disposes it, and then drops the tables again. The tests read the
 * command timeout, the audit flag, the schema version and the repository id from those rows, check
 * repository verification and error mapping, and check that a transaction's changes stay invisible
 * to other connections until commit.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Commands;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using Xunit;

namespace ZalneZa.Repository.Connector.Tests
{
    /// <summary>
    /// The connector base as the storage drivers use it, against the local PostgreSQL (role,
    /// password and database "suite"); each test makes and drops the tables it reads.
    /// </summary>
    public class DatabaseConnectorBaseTests
    {
        /// <summary>
        /// Dropped both before and after each test, so tables left by an aborted run cannot break
        /// the creates.
        /// </summary>
        private static readonly string[] Tables = { "sObjSetting", "sObjStore", "oSetting", "zz_connector_rows" };

        /// <summary>
        /// Only the provider part the base itself calls: the no-lock marker and the error mapping.
        /// </summary>
        private sealed class Connector : DatabaseConnectorBase
        {
            /// <summary>
            /// Binds to the local suite database with the PostgreSQL provider type.
            /// </summary>
            public Connector() : base(ConnectionString(), ProviderType.PostgreSql, false, null)
            {
            }

            /// <summary>
            /// PostgreSQL gets no lock hint, so FormatQuery replaces the #NOLOCKHINT# marker with
            /// nothing.
            /// </summary>
            public override string NoLocking { get { return string.Empty; } }
            public override DateTime DbDate { get { throw new NotSupportedException(); } }
            public override string DbName { get { throw new NotSupportedException(); } }
            public override string ServerName { get { throw new NotSupportedException(); } }

            protected override string FormatQuery(string sql)
            {
                return sql.Replace("#NOLOCKHINT#", NoLocking);
            }

            /// <summary>
            /// Every database error the base catches comes out as a RepositoryException that keeps
            /// the DbException as its inner exception, which the failing-insert assertion relies
            /// on.
            /// </summary>
            protected override Exception HandleDbException(DbException exception)
            {
                return new RepositoryException(GetType(), exception, "Mapped provider error");
            }

            /// <summary>
            /// Returning null means no retry with a longer timeout; the mapped exception is handed
            /// back to be thrown instead.
            /// </summary>
            protected override int? HandleCommandTimeoutException(int commandTimeout, DbException exception, out Exception totThrow)
            {
                totThrow = HandleDbException(exception);
                return null;
            }

            /// <summary>
            /// None of the operations these tests call need these stored-procedure and bulk hooks,
            /// so they only throw.
            /// </summary>
            protected override StoredProcedureCommand GetComplexProcedureCommand(string storedProcedureName, ObjectId userId, SpParameter parameter) { throw new NotSupportedException(); }
            protected override StoredProcedureCommand RetrieveProjectVariableValuesCommand(bool userValues, ObjectId projectOrVariableId, ObjectId idAuthObj, ObjectId reportingId) { throw new NotSupportedException(); }
            protected override StoredProcedureCommand RetrieveReportVariableValuesCommand(ObjectId reportOrVariableId, ObjectId idAuthObj) { throw new NotSupportedException(); }
            protected override StoredProcedureCommand RetrieveModelSettingsCommand(bool roleSettings, ObjectId modelId, ObjectId idAuthObj, ObjectId settingId) { throw new NotSupportedException(); }
            protected override StoredProcedureCommand RetrieveDataSourceSettingsCommand(ObjectId projectOrDataSourceId, ObjectId idAuthObj, ObjectId modelId) { throw new NotSupportedException(); }
            protected override StoredProcedureCommand RetrieveContentConnectionSettingsCommand(ObjectId projectOrConnectionId, ObjectId idAuthObj, ObjectId modelId) { throw new NotSupportedException(); }
            protected override StoredProcedureCommand RetrieveStorageAliasSettingsCommand(ObjectId projectOrStorageAliasId, ObjectId idAuthObj, ObjectId projectId) { throw new NotSupportedException(); }
            protected override IReplicationConnect CreateReplicationConnection(DatabaseConnector databaseConnector, IDisposable connectionLock) { throw new NotSupportedException(); }
            protected override ObjectId CreateBulk(ObjectId userId, string interfaceVersion, string whereClause) { throw new NotSupportedException(); }
            protected override void AddJoinDefinition(ObjectId bulkId, ObjectId objectTypeId, string objectName, DataLoadingType loadingType, DataReturnType returnType, BulkLoadJoinType joinType, string joinDefinition) { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The same local connection settings as the provider tests: database, user and password
        /// all suite.
        /// </summary>
        private static string ConnectionString()
        {
            var builder = ConnectionStrings.GetPostgreConnectionStringBuilder();
            builder.DataSource.Host = "localhost";
            builder.DataSource.Port = 5432;
            builder.Database = "suite";
            builder.UserId = "suite";
            builder.Password = "suite";
            return builder.GetFull();
        }

        private static void WithTables(Action<Connector> test)
        {
            var manager = DatabaseAccessFactory.GetByProviderType(ProviderType.PostgreSql).GetDatabaseManager(ConnectionString());
            foreach (var table in Tables)
                manager.ExecuteNonQuery("drop table if exists " + table);
            manager.ExecuteNonQuery("create table sObjSetting (IDObjSetting varchar(36) primary key, Value varchar(200))");
            manager.ExecuteNonQuery("create table sObjStore (Name varchar(50) primary key, Version varchar(50), Stamp timestamp)");
            manager.ExecuteNonQuery("create table oSetting (SSOGuid varchar(36))");
            manager.ExecuteNonQuery("create table zz_connector_rows (id int primary key)");
            // The command timeout row holds 45 and the audit flag holds '0', which the first test
            // reads back as 45 and false.
            manager.ExecuteNonQuery("insert into sObjSetting values ('" + ConnectorConstants.CommandTimeoutSetting + "', '45')");
            manager.ExecuteNonQuery("insert into sObjSetting values ('" + ConnectorConstants.AuditSetting + "', '0')");
            manager.ExecuteNonQuery("insert into sObjStore values ('Schema Version', '7.1.0.3', now())");
            // The only row of oSetting; its GUID becomes the connector's RepositoryId.
            manager.ExecuteNonQuery("insert into oSetting values ('9D2C2E39-6C37-4E0F-9F57-3B8B2D0F5A11')");
            try
            {
                // The connector is disposed before the finally drops the tables.
                using (var connector = new Connector())
                    test(connector);
            }
            finally
            {
                foreach (var table in Tables)
                    manager.ExecuteNonQuery("drop table if exists " + table);
            }
        }

        [Fact]
        public void RepositoryIdentitySchemaVersionAndSystemSettingsAreReadFromTheDatabase()
        {
            WithTables(connector =>
            {
                Assert.Equal(45, connector.GetCommandTimeout());
                Assert.False(connector.GetAuditActive());
                // Writes the audit flag to sObjSetting, so the next read returns true.
                connector.SetAuditActive(true);
                Assert.True(connector.GetAuditActive());
                Assert.Equal(new DatabaseVersion(7, 1, 0, 3), connector.DatabaseSchemaVersion);
                Assert.Equal(new ObjectId("9D2C2E39-6C37-4E0F-9F57-3B8B2D0F5A11"), connector.RepositoryId);
                connector.VerifyRepository();

                // Emptying sObjStore removes the schema version, so verification fails with
                // UnknownDatabaseStructureException.
                connector.RunSqlVoid("delete from sObjStore");
                Assert.Throws<UnknownDatabaseStructureException>(() => connector.VerifyRepository());
                var error = Assert.Throws<RepositoryException>(() => connector.RunSqlVoid("insert into zz_no_such_table values (1)"));
                Assert.IsAssignableFrom<DbException>(error.InnerException);
            });
        }

        [Fact]
        public void TransactionsRunOnTheirOwnConnectionUntilCommitOrRollback()
        {
            WithTables(connector =>
            {
                var ended = new List<string>();
                connector.TransactionCommited += (s, e) => ended.Add("commit");
                connector.TransactionRollbacked += (s, e) => ended.Add("rollback");
                // Counts through a new Connector with its own connection, so rows not yet
                // committed by the transaction stay out of the count.
                Func<long> count = () => Convert.ToInt64(new Connector().RunSqlScalar("select count(*) from zz_connector_rows"));

                var transaction = connector.BeginTransaction();
                connector.RunSqlVoid("insert into zz_connector_rows values (1)");
                // Inside the transaction the connector sees its own insert (1 row), while the
                // other connection still sees 0.
                Assert.Equal(1L, Convert.ToInt64(connector.RunSqlScalar("select count(*) from zz_connector_rows")));
                Assert.Equal(0L, count());
                // After rollback the insert is gone; the second transaction commits row 2, so the
                // count becomes 1.
                transaction.RollbackTransaction();
                Assert.Equal(0L, count());

                transaction = connector.BeginTransaction();
                connector.RunSqlVoid("insert into zz_connector_rows values (2)");
                transaction.CommitTransaction();
                Assert.Equal(1L, count());
                // Each end of a transaction raises its event once, in order: rollback first, then
                // commit.
                Assert.Equal(new[] { "rollback", "commit" }, ended);
            });
        }
    }
}
