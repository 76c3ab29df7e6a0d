/*
 * Checks that building server-level connection strings from SQL Server and PostgreSQL builders
 * removes or replaces the database and leaves the source builders unchanged.
 */
using System.Data.Common;
using ZalneZa.Common.Database.Connection;
using Xunit;

namespace ZalneZa.Common.Database.Tests
{
    public class ConnectionStringBuilderExtensionsTests
    {
        private static DbConnectionStringBuilder Parse(string connectionString)
        {
            // DbConnectionStringBuilder matches keys without regard to case, so the assertions can
            // use any casing.
            return new DbConnectionStringBuilder { ConnectionString = connectionString };
        }

        [Fact]
        public void ServerLevelStringsLeaveTheCallersBuilderAsItIs()
        {
            var sql = CommonDatabase.GetSqlConnectionStringBuilder("Data Source=srv;Initial Catalog=Repo;User ID=sa;Password=pw");
            var postgre = ConnectionStrings.GetPostgreConnectionStringBuilder("Host=db1;Database=sales;User ID=suite;Password=pw");

            var sqlServer = Parse(sql.GetWithoutInitialCatalog());
            var postgreServer = Parse(postgre.GetWithoutDatabase());

            Assert.False(sqlServer.ContainsKey("Initial Catalog"));
            // For PostgreSQL the database is not dropped but replaced by "postgres".
            Assert.Equal("postgres", postgreServer["database"]);
            Assert.Equal("Repo", sql.InitialCatalog);
            Assert.Equal("sales", postgre.Database);
        }
    }
}
