/*
 * Oracle builder for ODBC: strings are parsed and written with OdbcConnectionStringBuilder. A
 * private key map names the ODBC keys DRIVER, DBQ, UID and PWD. Every other Oracle setting, from
 * pooling to timeouts and DBA privilege, is marked Unsupported in that map.
 */
using ZalneZa.Common.Database.Connection.Internal;
using System.Data.Common;

namespace ZalneZa.Common.Database.Connection.Oracle
{
	internal class OracleOdbcConnectionStringBuilder : OracleConnectionStringBuilderBase
	{
		public OracleOdbcConnectionStringBuilder(OracleOdbcConnectionStringBuilder other)
			: base(other)
		{
		}

		public OracleOdbcConnectionStringBuilder()
		{
		}

		protected internal override IConnectionProperties Properties
		{
			get { return ConnectionProperties; }
		}

		public override DataSourceType DataSourceType
		{
			get { return DataSourceType.Odbc; }
		}

		/// <summary>
		/// A null or empty string yields an empty builder instead of being parsed.
		/// </summary>
		protected override DbConnectionStringBuilder CreateBuilder(string connectionString)
		{
			if (string.IsNullOrEmpty(connectionString))
				return new System.Data.Odbc.OdbcConnectionStringBuilder();

			return new System.Data.Odbc.OdbcConnectionStringBuilder(connectionString);
		}


		/// <summary>
		/// Implements the same Oracle interface as OracleConnectionProperties, so the base class's
		/// casts succeed, but it supplies ODBC key names.
		/// </summary>
		private class OracleOdbcProperties : ConnectionPropertiesBase, IOracleConnectionProperties
		{
			public OracleOdbcProperties()
			{
				// DRIVER is the Provider entry, which CoerceOutput fills with the ODBC driver name
				// for Oracle.
				Provider = Prop("DRIVER");
				DataSource = Prop("DBQ");
				UserId = Prop("UID");
				Password = Prop("PWD");
				ConnectionLifetime = Unsupported;
				Enlist = Unsupported;
				MaxPoolSize = Unsupported;
				MinPoolSize = Unsupported;
				PersistSecurityInfo = Unsupported;
				Pooling = Unsupported;
				ConnectTimeout = Unsupported;
				DecrPoolSize = Unsupported;
				IncrPoolSize = Unsupported;
				DbaPrivilege = Unsupported;
			}

			public ConnectionProperty Provider { get; private set; }

			public ConnectionProperty UserId { get; private set; }

			public ConnectionProperty ConnectionLifetime { get; private set; }

			public ConnectionProperty ConnectTimeout { get; private set; }

			public ConnectionProperty DataSource { get; private set; }

			public ConnectionProperty Enlist { get; private set; }

			public ConnectionProperty MaxPoolSize { get; private set; }

			public ConnectionProperty MinPoolSize { get; private set; }

			public ConnectionProperty Password { get; private set; }

			public ConnectionProperty PersistSecurityInfo { get; private set; }

			public ConnectionProperty Pooling { get; private set; }

			public ConnectionProperty DecrPoolSize { get; private set; }

			public ConnectionProperty IncrPoolSize { get; private set; }

			public ConnectionProperty DbaPrivilege { get; private set; }
		}


		/// <summary>
		/// One map, created once for the type, is shared by every instance of this builder.
		/// </summary>
		private static readonly IOracleConnectionProperties ConnectionProperties = new OracleOdbcProperties();
	}
}
