using System;
using ZalneZa.Common.Database.Connection.Oracle;
using ZalneZa.Common.Database.Connection.Postgre;
using ZalneZa.Common.Database.Connection.SqlServer;

namespace ZalneZa.Common.Database.Connection
{
    /// <summary>
    /// Creates the connection-string builder for a provider and a data source type, names the
    /// OLE DB provider or ODBC driver the output is written for, and encrypts connection strings
    /// for storage.
    /// </summary>
    public static class ConnectionStrings
    {
        /// <summary>
        /// A null or empty string gives a builder holding the provider's defaults.
        /// </summary>
        public static IConnectionStringBuilder GetConnectionStringBuilder(ProviderType providerType, DataSourceType dataSourceType, string connectionString = null)
        {
            ConnectionStringBuilderBase builder;
            switch (providerType)
            {
                case ProviderType.SqlServer:
                    builder = dataSourceType == DataSourceType.Odbc ? new SqlOdbcConnectionStringBuilder()
                        : dataSourceType == DataSourceType.OleDb ? new SqlOleDbConnectionStringBuilder()
                        : new SqlAdoConnectionStringBuilder();
                    break;
                case ProviderType.Oracle:
                    builder = dataSourceType == DataSourceType.Odbc ? new OracleOdbcConnectionStringBuilder()
                        : dataSourceType == DataSourceType.OleDb ? new OracleOleDbConnectionStringBuilder()
                        : new OracleAdoConnectionStringBuilder();
                    break;
                case ProviderType.PostgreSql:
                    builder = dataSourceType == DataSourceType.Odbc ? new PostgreOdbcConnectionStringBuilder()
                        : dataSourceType == DataSourceType.OleDb ? new PostgreOleDbConnectionStringBuilder()
                        : new PostgreAdoConnectionStringBuilder();
                    break;
                default:
                    throw new ArgumentOutOfRangeException("providerType");
            }

            if (!string.IsNullOrEmpty(connectionString))
                builder.Initialize(connectionString);
            return builder;
        }

        public static IConnectionStringBuilder GetConnectionStringBuilder(ProviderType providerType, string connectionString)
        {
            return GetConnectionStringBuilder(providerType, DataSourceType.Ado, connectionString);
        }

        public static ISqlConnectionStringBuilder GetSqlConnectionStringBuilder(string connectionString = null)
        {
            return (ISqlConnectionStringBuilder)GetConnectionStringBuilder(ProviderType.SqlServer, DataSourceType.Ado, connectionString);
        }

        public static IOracleConnectionStringBuilder GetOracleConnectionStringBuilder(string connectionString = null)
        {
            return (IOracleConnectionStringBuilder)GetConnectionStringBuilder(ProviderType.Oracle, DataSourceType.Ado, connectionString);
        }

        public static IPostgreConnectionStringBuilder GetPostgreConnectionStringBuilder(string connectionString = null)
        {
            return (IPostgreConnectionStringBuilder)GetConnectionStringBuilder(ProviderType.PostgreSql, DataSourceType.Ado, connectionString);
        }

        /// <summary>
        /// The Provider (OLE DB) or Driver (ODBC) value; ADO strings carry none and get null.
        /// The native provider is the SQL Server Native Client, which knows the failover keys.
        /// </summary>
        public static string GetProviderDriverName(DataSourceType dataSourceType, ProviderType providerType, bool useNativeProvider)
        {
            switch (dataSourceType)
            {
                case DataSourceType.OleDb:
                    switch (providerType)
                    {
                        case ProviderType.SqlServer:
                            return useNativeProvider ? "SQLNCLI11" : "SQLOLEDB";
                        case ProviderType.Oracle:
                            return "OraOLEDB.Oracle";
                        case ProviderType.PostgreSql:
                            return "PostgreSQL OLE DB Provider";
                    }
                    break;
                case DataSourceType.Odbc:
                    switch (providerType)
                    {
                        case ProviderType.SqlServer:
                            return useNativeProvider ? "{SQL Server Native Client 11.0}" : "{SQL Server}";
                        case ProviderType.Oracle:
                            return "{Microsoft ODBC for Oracle}";
                        case ProviderType.PostgreSql:
                            return "{PostgreSQL Unicode}";
                    }
                    break;
                case DataSourceType.Ado:
                    return null;
            }
            throw new ArgumentOutOfRangeException("providerType");
        }

        /// <summary>
        /// A string that is already encrypted is returned as it is.
        /// </summary>
        public static string EncryptConnectionString(string connectionString)
        {
            if (string.IsNullOrEmpty(connectionString) || Cryptography.IsCrypted(connectionString))
                return connectionString;

            return Cryptography.CodeTwoWay(connectionString);
        }

        /// <summary>
        /// A string that is not encrypted is returned as it is.
        /// </summary>
        public static string DecryptConnectionString(string connectionString)
        {
            if (!Cryptography.IsCrypted(connectionString))
                return connectionString;

            return Cryptography.DecodeTwoWay(connectionString);
        }
    }
}
