/*
 * PostgreSQL builder for OLE DB: strings are parsed and written through
 * OleDbConnectionStringBuilder. It uses the shared key map that includes both Provider and SSL
 * keys, so output gets the driver name from CoerceOutput.
 */
using ZalneZa.Common.Database.Connection.Internal;
using System.Data.Common;
using System.Data.OleDb;

namespace ZalneZa.Common.Database.Connection.Postgre
{
	internal class PostgreOleDbConnectionStringBuilder : PostgreConnectionStringBuilderBase
	{
		public PostgreOleDbConnectionStringBuilder(PostgreOleDbConnectionStringBuilder other)
			: base(other)
		{
		}

		public PostgreOleDbConnectionStringBuilder()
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
		/// This map differs from the ADO builder's only in having the Provider and SSL keys.
		/// </summary>
		private static readonly IPostgreConnectionProperties ConnectionProperties = new PostgreConnectionProperties(includeProvider: true);
	}
}
