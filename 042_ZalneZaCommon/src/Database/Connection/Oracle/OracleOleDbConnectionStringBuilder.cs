/*
 * Oracle builder for OLE DB: strings are parsed and written through OleDbConnectionStringBuilder.
 * It uses the shared Oracle key map with a Provider key, so output carries the driver name that
 * CoerceOutput sets.
 */
using ZalneZa.Common.Database.Connection.Internal;
using System.Data.Common;
using System.Data.OleDb;

namespace ZalneZa.Common.Database.Connection.Oracle
{
	internal class OracleOleDbConnectionStringBuilder : OracleConnectionStringBuilderBase
	{
		public OracleOleDbConnectionStringBuilder(OracleOleDbConnectionStringBuilder other)
			: base(other)
		{
		}

		public OracleOleDbConnectionStringBuilder()
		{
		}

		protected internal override IConnectionProperties Properties
		{
			get { return ConnectionProperties; }
		}

		public override DataSourceType DataSourceType
		{
			get { return DataSourceType.OleDb; }
		}

		protected override DbConnectionStringBuilder CreateBuilder(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
				return new OleDbConnectionStringBuilder();

			return new OleDbConnectionStringBuilder(connectionString);
		}

		/// <summary>
		/// This map differs from the ADO builder's only in having a Provider key.
		/// </summary>
		private static readonly IOracleConnectionProperties ConnectionProperties = new OracleConnectionProperties(includeProvider: true);
	}
}
