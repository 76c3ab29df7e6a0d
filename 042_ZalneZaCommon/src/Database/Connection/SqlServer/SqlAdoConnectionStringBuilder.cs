/*
 * Builds SQL Server connection strings of the Ado data source type. All instances share one static
 * property table made with oleDb: false. So no Provider keyword is written, and the
 * MultiSubnetFailover and ApplicationIntent keys are available. Reading and writing the text goes
 * through an OleDbConnectionStringBuilder from CreateBuilder.
 */
using System.Data.Common;
using System.Data.OleDb;
using ZalneZa.Common.Database.Connection.Internal;

namespace ZalneZa.Common.Database.Connection.SqlServer
{
    internal class SqlAdoConnectionStringBuilder : SqlConnectionStringBuilderBase
    {
        private static readonly ISqlServerConnectionProperties ConnectionProperties = new SqlConnectionProperties(oleDb: false);

        public SqlAdoConnectionStringBuilder(SqlConnectionStringBuilderBase other)
            : base(other)
        {
        }

        public SqlAdoConnectionStringBuilder()
        {
        }

        protected internal override IConnectionProperties Properties
        {
            get { return ConnectionProperties; }
        }

        public override DataSourceType DataSourceType { get { return DataSourceType.Ado; } }

        protected override DbConnectionStringBuilder CreateBuilder(string connectionString)
        {
            // A null or empty string yields an empty builder instead of being passed to the
            // constructor.
            if (string.IsNullOrEmpty(connectionString))
            {
                return new OleDbConnectionStringBuilder();
            }
            return new OleDbConnectionStringBuilder(connectionString);
        }
    }
}
