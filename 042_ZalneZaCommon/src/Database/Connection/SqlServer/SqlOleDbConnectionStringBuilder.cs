/*
 * Builds SQL Server connection strings of the OleDb data source type through an
 * OleDbConnectionStringBuilder, using a shared property table built with oleDb: true.
 */
using System.Data.Common;
using System.Data.OleDb;
using ZalneZa.Common.Database.Connection.Internal;

namespace ZalneZa.Common.Database.Connection.SqlServer
{
    internal class SqlOleDbConnectionStringBuilder : SqlConnectionStringBuilderBase
    {
        /// <summary>
        /// With oleDb true the table has a Provider keyword, which CoerceOutput fills with the
        /// driver name, while MultiSubnetFailover and ApplicationIntent are Unsupported.
        /// </summary>
        private static readonly ISqlServerConnectionProperties ConnectionProperties = new SqlConnectionProperties(oleDb: true);

        public SqlOleDbConnectionStringBuilder(SqlConnectionStringBuilderBase other)
            : base(other)
        {
        }

        /// <summary>
        /// Creates a new instance of the builder
        /// </summary>
        public SqlOleDbConnectionStringBuilder()
        {
        }

        protected internal override IConnectionProperties Properties
        {
            get { return ConnectionProperties; }
        }

        public override DataSourceType DataSourceType { get { return DataSourceType.OleDb; } }

        protected override DbConnectionStringBuilder CreateBuilder(string connectionString)
        {
            // A null or empty string yields an empty builder.
            if (string.IsNullOrEmpty(connectionString))
            {
                return new OleDbConnectionStringBuilder();
            }
            return new OleDbConnectionStringBuilder(connectionString);
        }
    }
}
