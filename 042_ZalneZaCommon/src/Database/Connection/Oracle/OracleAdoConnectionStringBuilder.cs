/*
 * Oracle builder for the Ado data source type: strings are parsed and written through an
 * OleDbConnectionStringBuilder. It uses the shared Oracle key map built without a Provider key, so
 * CoerceOutput writes no driver name.
 */
using ZalneZa.Common.Database.Connection.Internal;
using System.Data.Common;
using System.Data.OleDb;

namespace ZalneZa.Common.Database.Connection.Oracle
{
	internal class OracleAdoConnectionStringBuilder : OracleConnectionStringBuilderBase
	{
		public OracleAdoConnectionStringBuilder(OracleAdoConnectionStringBuilder other)
			: base(other)
		{
		}

		public OracleAdoConnectionStringBuilder()
		{
		}

		protected internal override IConnectionProperties Properties
		{
			get { return ConnectionProperties; }
		}

		public override DataSourceType DataSourceType
		{
			get { return DataSourceType.Ado; }
		}

		/// <summary>
		/// A null or empty string yields an empty builder instead of being parsed.
		/// </summary>
		protected override DbConnectionStringBuilder CreateBuilder(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
				return new OleDbConnectionStringBuilder();

			return new OleDbConnectionStringBuilder(connectionString);
		}

		/// <summary>
		/// Built with includeProvider false, which leaves Provider as the Unsupported marker.
		/// </summary>
		private static readonly IOracleConnectionProperties ConnectionProperties = new OracleConnectionProperties(includeProvider: false);
	}
}
