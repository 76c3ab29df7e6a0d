/*
 * PostgreSQL builder for ODBC: strings are parsed and written with OdbcConnectionStringBuilder. A
 * private key map names the ODBC keys Driver, Server, port, UID, PWD, Database and Sslmode, none
 * of which carry defaults. The remaining PostgreSQL settings, including the separate SSL key, are
 * Unsupported in this map.
 */
using ZalneZa.Common.Database.Connection.Internal;
using System.Data.Common;

namespace ZalneZa.Common.Database.Connection.Postgre
{
	internal class PostgreOdbcConnectionStringBuilder : PostgreConnectionStringBuilderBase
	{
		public PostgreOdbcConnectionStringBuilder(PostgreOdbcConnectionStringBuilder other)
			: base(other)
		{
		}

		public PostgreOdbcConnectionStringBuilder()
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
		/// Implements IPostgreConnectionProperties so the base class's casts to that interface
		/// succeed, while supplying ODBC key names.
		/// </summary>
		private class PostgreOdbcProperties : ConnectionPropertiesBase, IPostgreConnectionProperties
		{
			public PostgreOdbcProperties()
			{
				// Driver is the Provider entry, so CoerceOutput writes the ODBC driver name into
				// it.
				Provider = Prop("Driver");
				DataSource = Prop("Server");
				Port = Prop("port");
				UserId = Prop("UID");
				Password = Prop("PWD");
				Database = Prop("Database");
				// Sslmode is supported here while SSL is not, so over ODBC the Sslmode key alone
				// decides SSL in OnInitialized.
				SslMode = Prop("Sslmode");
				ConnectionLifetime = Unsupported;
				Enlist = Unsupported;
				MaxPoolSize = Unsupported;
				MinPoolSize = Unsupported;
				Pooling = Unsupported;
				ConnectTimeout = Unsupported;
				ApplicationName = Unsupported;
				CommandTimeout = Unsupported;
				IntegratedSecurity = Unsupported;
				Ssl = Unsupported;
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

			public ConnectionProperty Pooling { get; private set; }

			public ConnectionProperty Database { get; private set; }

			public ConnectionProperty IntegratedSecurity { get; private set; }

			public ConnectionProperty CommandTimeout { get; private set; }

			public ConnectionProperty ApplicationName { get; private set; }

			public ConnectionProperty Ssl { get; private set; }

			public ConnectionProperty SslMode { get; private set; }

			public ConnectionProperty Port { get; private set; }
		}


		/// <summary>
		/// One map, created once for the type, is shared by every instance of this builder.
		/// </summary>
		private static readonly IPostgreConnectionProperties ConnectionProperties = new PostgreOdbcProperties();
	}
}
