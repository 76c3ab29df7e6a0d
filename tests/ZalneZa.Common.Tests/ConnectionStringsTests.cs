/*
 * Tests the connection string builders for PostgreSQL, SQL Server and Oracle across ADO, OLE DB
 * and ODBC. Each test parses a string, reads typed properties such as host, port and SSL mode,
 * changes some, and parses the output of GetFull or ToString again to check the keys written.
 * Copies made with DeepCopy and with Pack and Unpack are checked to match the original and to stay
 * independent of it.
 */
using System.Data.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Oracle;
using ZalneZa.Common.Database.PostgreSql;
using Xunit;

namespace ZalneZa.Common.Tests
{
    public class ConnectionStringsTests
    {
        private static DbConnectionStringBuilder Parse(string connectionString)
        {
            // Reparsing with DbConnectionStringBuilder makes key lookups case-insensitive, so
            // "database" finds "Database".
            return new DbConnectionStringBuilder { ConnectionString = connectionString };
        }

        [Fact]
        public void PostgreSqlBuilderParsesChangesAndPrintsWithThePasswordHidden()
        {
            // The builder comes from the provider type, and the result is cast to the PostgreSQL
            // interface to reach SslMode.
            IPostgreConnectionStringBuilder builder = (IPostgreConnectionStringBuilder)ProviderType.PostgreSql.ToBuilder(
                "Host=db1;Port=5433;User ID=suite;Password=secret;Database=Sales;Sslmode=Require");

            Assert.Equal("db1", builder.DataSource.Host);
            Assert.Equal(5433, builder.DataSource.Port);
            Assert.Equal(PostgreSqlSslMode.Require, builder.SslMode);

            builder.Database = "Archive";
            builder.DataSource.Port = 6000;
            builder.Password = "changed";

            var full = Parse(builder.GetFull());
            // The database "Archive" is written back as "archive".
            Assert.Equal("archive", full["database"]);
            // The port is compared as text because the parsed value is not necessarily a string.
            Assert.Equal("6000", full["port"].ToString());
            Assert.Equal("changed", full["password"]);
            // Npgsql knows no SSL key: the ADO string carries Sslmode only.
            Assert.False(full.ContainsKey("ssl"));

            // ToString leaves the password out, while GetFull includes it.
            var shown = Parse(builder.ToString());
            Assert.False(shown.ContainsKey("password"));
            Assert.Equal("suite", shown["user id"]);
        }

        [Fact]
        public void PostgreSqlBuilderGivesTheDefaultsWhenTheStringHasNone()
        {
            var builder = ConnectionStrings.GetPostgreConnectionStringBuilder();

            var full = Parse(builder.GetFull());
            // An empty PostgreSQL builder writes localhost and port 5432, and its SslMode is
            // Disable.
            Assert.Equal("localhost", full["Server"]);
            Assert.Equal("5432", full["port"].ToString());
            Assert.Equal(PostgreSqlSslMode.Disable, builder.SslMode);
        }

        [Fact]
        public void PostgreSqlOleDbBuilderKeepsSslInStepWithSslMode()
        {
            var builder = (IPostgreConnectionStringBuilder)ConnectionStrings.GetConnectionStringBuilder(
                ProviderType.PostgreSql, DataSourceType.OleDb, "Server=db1;SSL=true");

            // In the OLE DB form SSL=true is read as Require, and setting Disable writes ssl back
            // as False.
            Assert.Equal(PostgreSqlSslMode.Require, builder.SslMode);
            builder.SslMode = PostgreSqlSslMode.Disable;

            var full = Parse(builder.GetFull());
            Assert.Equal("False", full["ssl"].ToString());
            Assert.Equal("PostgreSQL OLE DB Provider", full["Provider"]);
        }

        [Fact]
        public void SqlServerBuilderReadsHostAndPortAndWritesIntegratedSecurityAsSspi()
        {
            var builder = ConnectionStrings.GetSqlConnectionStringBuilder(
                "Data Source=srv,1444;Initial Catalog=Repo;Trusted_Connection=SSPI");

            Assert.Equal("srv", builder.DataSource.Host);
            Assert.Equal(1444, builder.DataSource.Port);
            Assert.True(builder.IntegratedSecurity);
            // Integrated security is written back as lowercase "sspi".
            Assert.Equal("sspi", Parse(builder.GetFull())["Trusted_Connection"]);

            builder.IntegratedSecurity = false;
            builder.UserId = "sa";
            builder.Password = "pw";
            var full = Parse(builder.GetFull());
            // Turning integrated security off removes Trusted_Connection, and the data source is
            // joined again as "srv,1444".
            Assert.False(full.ContainsKey("Trusted_Connection"));
            Assert.Equal("srv,1444", full["data source"]);
            Assert.False(Parse(builder.GetWithoutPassword()).ContainsKey("Password"));
        }

        [Fact]
        public void SqlServerClusterSupportNeedsTheNativeProviderOutsideAdo()
        {
            var oleDb = (ISqlConnectionStringBuilder)ConnectionStrings.GetConnectionStringBuilder(ProviderType.SqlServer, DataSourceType.OleDb, "Data Source=srv");
            oleDb.IsClusterEnabled = true;
            // Through OLE DB the cluster flag cannot be set and stays false; the provider is
            // SQLNCLI11.
            Assert.False(oleDb.IsClusterEnabled);
            Assert.Equal("SQLNCLI11", Parse(oleDb.GetFull())["Provider"]);

            var odbc = (ISqlConnectionStringBuilder)ConnectionStrings.GetConnectionStringBuilder(ProviderType.SqlServer, DataSourceType.Odbc, "Server=srv");
            odbc.IsClusterEnabled = true;
            // Through ODBC the cluster flag is kept, with the Native Client 11.0 driver.
            Assert.True(odbc.IsClusterEnabled);
            Assert.Equal("{SQL Server Native Client 11.0}", Parse(odbc.GetFull())["Driver"]);
        }

        [Fact]
        public void PostgreSqlOdbcBuilderWithoutAPortWritesNone()
        {
            var builder = ConnectionStrings.GetConnectionStringBuilder(
                ProviderType.PostgreSql, DataSourceType.Odbc, "Server=db1;Database=sales");

            // Without a port in the string, Port is null and no port key is written.
            Assert.Null(builder.DataSource.Port);
            Assert.False(Parse(builder.GetFull()).ContainsKey("port"));
        }

        [Fact]
        public void SqlServerCopyStaysOnTheNativeProvider()
        {
            var odbc = (ISqlConnectionStringBuilder)ConnectionStrings.GetConnectionStringBuilder(ProviderType.SqlServer, DataSourceType.Odbc, "Server=srv");
            odbc.IsClusterEnabled = true;

            var copy = odbc.DeepCopy();

            // The copy keeps the cluster flag and writes the same full string as the original.
            Assert.True(copy.IsClusterEnabled);
            Assert.Equal(odbc.GetFull(), copy.GetFull());
        }

        [Fact]
        public void OracleBuilderTakesAFullDescriptorAsTheAdvancedDescription()
        {
            var builder = ConnectionStrings.GetOracleConnectionStringBuilder(
                "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCP)(HOST=orahost)(PORT=1522)))(CONNECT_DATA=(SERVICE_NAME=orcl)));User ID=scott;Password=tiger;DBA Privilege=SYSDBA");

            // A full descriptor switches on the advanced description; its host is read as
            // "ORAHOST" and its port as 1522.
            Assert.True(builder.DataSource.UseAdvancedDescription);
            Assert.Equal("ORAHOST", builder.DataSource.Host);
            Assert.Equal(1522, builder.DataSource.Port);
            // The string's DBA Privilege=SYSDBA is read as Default here, and no DBA Privilege key
            // is written back.
            Assert.Equal(OracleDbaPrivilege.Default, builder.DbaPrivilege);

            builder.DataSource.Host = "other";
            var full = Parse(builder.GetFull());
            // Changing the host rewrites it inside the descriptor and keeps port 1522.
            Assert.Contains("(HOST=other)(PORT=1522)", (string)full["data source"]);
            Assert.False(full.ContainsKey("DBA Privilege"));
        }

        [Fact]
        public void OracleDescriptorIsWrittenWithTheProtocolKeywordOracleKnows()
        {
            var builder = ConnectionStrings.GetOracleConnectionStringBuilder(
                "Data Source=(DESCRIPTION=(ADDRESS_LIST=(ADDRESS=(PROTOCOL=TCPS)(HOST=orahost)(PORT=2484)))(CONNECT_DATA=(SERVICE_NAME=orcl)));User ID=scott;Password=tiger");

            // The TCPS protocol keyword in the descriptor is written back unchanged.
            Assert.Contains("(PROTOCOL=TCPS)(HOST=", (string)Parse(builder.GetFull())["data source"]);
        }

        [Fact]
        public void DeepCopyIsIndependentOfTheOriginal()
        {
            var builder = ConnectionStrings.GetPostgreConnectionStringBuilder("Host=db1;User ID=one");
            var copy = builder.DeepCopy();

            // Changing the copy's user and host leaves the original's values as they were.
            copy.UserId = "two";
            copy.DataSource.Host = "db2";

            Assert.Equal("one", builder.UserId);
            Assert.Equal("db1", builder.DataSource.Host);
            Assert.Equal("db2", Parse(copy.GetFull())["host"]);
        }

        [Fact]
        public void PacketUnpacksToAnEquivalentBuilder()
        {
            // The ODBC keys UID and PWD are used, and Pack followed by Unpack keeps the data
            // source type and the full string.
            var builder = ConnectionStrings.GetConnectionStringBuilder(ProviderType.SqlServer, DataSourceType.Odbc, "Server=srv;UID=u;PWD=p");

            var unpacked = builder.Pack().Unpack();

            Assert.Equal(DataSourceType.Odbc, unpacked.DataSourceType);
            Assert.Equal(builder.GetFull(), unpacked.GetFull());
        }
    }
}
