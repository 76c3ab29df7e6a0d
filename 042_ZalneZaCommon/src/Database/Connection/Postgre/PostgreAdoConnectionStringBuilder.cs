/*
 * PostgreSQL builder for the Ado data source type: strings are parsed and written through an
 * OleDbConnectionStringBuilder. The shared key map is built without Provider or SSL keys, so
 * CoerceOutput writes no driver name.
 */
using ZalneZa.Common.Database.Connection.Internal;
using System.Data.Common;
using System.Data.OleDb;

namespace ZalneZa.Common.Database.Connection.Postgre
{
	internal class PostgreAdoConnectionStringBuilder : PostgreConnectionStringBuilderBase
	{
		public PostgreAdoConnectionStringBuilder(PostgreAdoConnectionStringBuilder other)
			: base(other)
		{
		}

		public PostgreAdoConnectionStringBuilder()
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

		protected override DbConnectionStringBuilder CreateBuilder(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
				return new OleDbConnectionStringBuilder();

			return new OleDbConnectionStringBuilder(connectionString);
		}

		/// <summary>
		/// includeProvider false turns off both the Provider and Ssl entries in this map.
		/// </summary>
		private static readonly IPostgreConnectionProperties ConnectionProperties = new PostgreConnectionProperties(includeProvider: false);
	}
}
