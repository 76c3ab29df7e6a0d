/*
 * Runs the PostgreSQL provider end to end through the factory looked up by ProviderType.
 * QueryBuilder statements, scripts, tables read for update, the schema manager and connection
 * failures are each tried against real tables, roles or databases. Every test builds its
 * connection string with ConnectionString, and a try/finally drops whatever it created, so a
 * failed assertion leaves nothing behind for the next run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.PostgreSql;
using ZalneZa.Common.Database.Querying;
using ZalneZa.Database.PostgreSql.Exceptions;
using Xunit;

namespace ZalneZa.Database.PostgreSql.Tests
{
    /// <summary>
    /// Runs against the local PostgreSQL (role, password and database "suite"); each test makes
    /// and drops the tables, role or database it writes.
    /// </summary>
    public class PostgreSqlProviderTests
    {
        /// <summary>
        /// Table description whose column names match the SQL tables the tests create; the name
        /// given to the constructor is the table it stands for.
        /// </summary>
        private sealed class Items : Table
        {
            public Items(string name) : base(name)
            {
                Id = AddColumn("id");
                Name = AddColumn("name");
                Qty = AddColumn("qty");
            }

            public ColumnName Id { get; private set; }
            public ColumnName Name { get; private set; }
            public ColumnName Qty { get; private set; }
        }

        /// <summary>
        /// The port is a parameter so one test can aim at a port where nothing listens; every other
        /// test uses the default 5432.
        /// </summary>
        private static string ConnectionString(int port = 5432)
        {
            var builder = ConnectionStrings.GetPostgreConnectionStringBuilder();
            builder.DataSource.Host = "localhost";
            builder.DataSource.Port = port;
            builder.Database = "suite";
            builder.UserId = "suite";
            builder.Password = "suite";
            return builder.GetFull();
        }

        /// <summary>
        /// Looked up again on each read, so each test gets its factory from
        /// ProviderType.PostgreSql.
        /// </summary>
        private static IDatabaseAccessFactory Factory
        {
            get { return DatabaseAccessFactory.GetByProviderType(ProviderType.PostgreSql); }
        }

        [Fact]
        public void QueryBuilderSelectsInsertsUpdatesAndDeletesThroughTheProviderLoadedByName()
        {
            var connectionString = ConnectionString();
            var factory = Factory;
            var manager = factory.GetDatabaseManager(connectionString);
            var items = new Items("zz_query_items");
            manager.ExecuteNonQuery("create table zz_query_items (id int primary key, name varchar(40), qty int)");
            try
            {
                new QueryBuilder(factory).Insert(items, new Dictionary<ColumnName, object> { { items.Id, 1 }, { items.Name, "bolt" }, { items.Qty, 5 } }).ExecuteNonQuery(connectionString);
                new QueryBuilder(factory).Insert(items, new Dictionary<ColumnName, object> { { items.Id, 2 }, { items.Name, "nut" }, { items.Qty, 7 } }).ExecuteNonQuery(connectionString);
                // A second row with id 2 breaks the primary key; the provider must wrap the
                // failure in its own exception with event id 1013 and keep the PostgreSQL SQLSTATE
                // 23505 (unique violation) in the message.
                var duplicate = Assert.Throws<PostgreDatabaseException>(() => new QueryBuilder(factory).Insert(items, new Dictionary<ColumnName, object> { { items.Id, 2 } }).ExecuteNonQuery(connectionString));
                Assert.Equal(1013, duplicate.EventId);
                Assert.Contains("ErrorCode: 23505", duplicate.Message);

                new QueryBuilder(factory).Update(items, new Dictionary<ColumnName, object> { { items.Qty, 9 } }).Where().Equal(items.Id, 2).ExecuteNonQuery(connectionString);
                new QueryBuilder(factory).DeleteFrom(items).Where().Equal(items.Name, "bolt").ExecuteNonQuery(connectionString);

                // After the update and the delete, only row 2 is left (qty 9 > 0), so exactly
                // "2:nut:9" is expected.
                var rows = new QueryBuilder(factory).Select(items.Id, items.Name, items.Qty).From(items.TableName).Where().BiggerThan(items.Qty, 0)
                    .Execute(connectionString, r => r.GetInt32(0) + ":" + r.GetString(1) + ":" + r.GetInt32(2)).ToList();

                Assert.Equal(new[] { "2:nut:9" }, rows);
            }
            finally
            {
                manager.ExecuteNonQuery("drop table zz_query_items");
            }
        }

        /// <summary>
        /// The script splits at its "--~~~" lines only, and the edits to a table read for update
        /// are written back.
        /// </summary>
        [Fact]
        public void ScriptRunsStatementsWholeAndTableReadForUpdateWritesItsEditsBack()
        {
            var connectionString = ConnectionString();
            var factory = Factory;
            var manager = factory.GetDatabaseManager(connectionString);
            var items = new Items("zz_update_items");
            try
            {
                // The '~' inside 'bolt~m6' must not split the script; only the line holding
                // "--~~~" separates the two statements, and the create has to run before the
                // insert.
                manager.ExecuteScript("create table zz_update_items (id int primary key, name varchar(40), qty int);\n--~~~\ninsert into zz_update_items values (1, 'bolt~m6', 5), (2, 'nut', 7);");

                using (var command = factory.CreateCommand(connectionString, "select id, name, qty from zz_update_items order by id"))
                {
                    // Because the select orders by id, Rows[1] is the row with id 2.
                    var table = command.RetrieveTableForUpdate();
                    table.Rows[1]["qty"] = 9;
                    table.Rows.Add(3, "washer", 4);
                    // Writes back both the changed qty of row 2 and the added row 3.
                    command.UpdateTable(table);
                }

                var rows = new QueryBuilder(factory).Select(items.Id, items.Name, items.Qty).From(items.TableName).OrderBy("id", false)
                    .Execute(connectionString, r => r.GetInt32(0) + ":" + r.GetString(1) + ":" + r.GetInt32(2)).ToList();

                Assert.Equal(new[] { "1:bolt~m6:5", "2:nut:9", "3:washer:4" }, rows);
            }
            finally
            {
                // Uses "if exists" because the table is made inside the try, and the script may
                // fail before creating it.
                manager.ExecuteNonQuery("drop table if exists zz_update_items");
            }
        }

        [Fact]
        public void SchemaManagerReadsDatabasesRolesAndTables()
        {
            var manager = (IPostgreSqlManager)Factory.GetDatabaseManager(ConnectionString());
            manager.ExecuteNonQuery("create table zz_schema_items (id int)");
            try
            {
                // The lookup is expected to ignore case: "SUITE" finds the database named suite.
                Assert.True(manager.DoesDatabaseExist("SUITE"));
                Assert.False(manager.DoesDatabaseExist("zz_no_such_database"));
                Assert.True(manager.DoesRoleExists("suite"));
                // Only databases that hold a table with this name are listed, and the database
                // just used must be one of them.
                Assert.Contains("suite", manager.GetDatabasesByTableNames("zz_schema_items"));
                Assert.Contains("zz_schema_items", manager.GetTables());
                Assert.True(manager.HasTables(new[] { "zz_schema_items" }));
                Assert.True(manager.IsSupported);
            }
            finally
            {
                manager.ExecuteNonQuery("drop table zz_schema_items");
            }
        }

        /// <summary>
        /// The manager's own create and drop calls; the descriptor-driven creator and cleaner are
        /// run by the create-database job test in ZalneZa.Common.Console.Tests.
        /// </summary>
        [Fact]
        public void SchemaManagerCreatesOwnsAndDropsADatabase()
        {
            var manager = (IPostgreSqlManager)Factory.GetDatabaseManager(ConnectionString());
            manager.CreateRole(new PostgreSqlLoginRoleDefinition("zz_schema_owner") { Password = "pw" });
            manager.CreateDatabase(new PostgreSqlDatabaseDefinition("zz_schema_db"));
            try
            {
                manager.SetDatabaseOwner("zz_schema_db", "zz_schema_owner");

                Assert.Equal("zz_schema_owner", manager.GetDatabaseOwner("zz_schema_db"));
                // Creating a database that already exists must throw InvalidOperationException
                // rather than pass silently.
                Assert.Throws<InvalidOperationException>(() => manager.CreateDatabase(new PostgreSqlDatabaseDefinition("zz_schema_db")));
            }
            finally
            {
                // Dropping with the owner's name removes both the database and that role, as the
                // two assertions after the finally check.
                manager.DropDatabase("zz_schema_db", "zz_schema_owner");
            }

            Assert.False(manager.DoesDatabaseExist("zz_schema_db"));
            Assert.False(manager.DoesRoleExists("zz_schema_owner"));
        }

        [Fact]
        public void RefusedConnectionEndsInTheProvidersOwnException()
        {
            // Port 1 is used so the connection is refused.
            var manager = Factory.GetDatabaseManager(ConnectionString(1));

            // With true, TryConnection throws the provider's exception, event id 1002; with false
            // it only returns false.
            var error = Assert.Throws<PostgreDatabaseException>(() => manager.TryConnection(true));

            Assert.Equal(1002, error.EventId);
            Assert.False(manager.TryConnection(false));
        }
    }
}
