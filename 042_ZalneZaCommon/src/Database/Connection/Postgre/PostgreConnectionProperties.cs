/*
 * Maps each PostgreSQL connection setting to its key name and, for most, a default, for the ADO
 * and OLE DB builders; ODBC uses its own map. The includeProvider flag decides whether a Provider
 * key exists and also whether the separate SSL key exists. The base builder reads these entries
 * through IPostgreConnectionProperties, for example Port and Sslmode during OnInitialized.
 */
using ZalneZa.Common.Database.Connection.Internal;
using ZalneZa.Common.Database.PostgreSql;

namespace ZalneZa.Common.Database.Connection.Postgre
{
	internal class PostgreConnectionProperties : ConnectionPropertiesBase, IPostgreConnectionProperties
	{
		public PostgreConnectionProperties(bool includeProvider)
		{
			Provider = includeProvider ? Prop("Provider") : Unsupported;
			// The (object) cast picks the overload that takes a default, so "localhost" is the
			// default value and "Server" and "HOST" are the key names.
			DataSource = Prop((object)"localhost", "Server", "HOST");
			MaxPoolSize = Prop(100, "MaxPoolSize");
			MinPoolSize = Prop(0, "MinPoolSize");
			Pooling = Prop(true, "Pooling");
			UserId = Prop("User ID");
			ConnectionLifetime = Prop(30, "ConnectionLifeTime");
			ConnectTimeout = Prop(15, "Timeout");
			Enlist = Prop(false, "Enlist");
			Password = Prop("Password");
			Database = Prop("Database");
			Port = Prop(5432, "port");
			IntegratedSecurity = Prop(false, "Integrated Security");
			CommandTimeout = Prop(0, "CommandTimeout");
			ApplicationName = Prop("ApplicationName");
			// Has no default, unlike Sslmode, so an absent SSL key gives no value of its own.
			// Npgsql (ADO) has no SSL key; there Sslmode alone says whether SSL is used.
			Ssl = includeProvider ? Prop("SSL") : Unsupported;
			// Disable is what the SslMode getter yields when the string has no Sslmode key.
			SslMode = Prop(PostgreSqlSslMode.Disable, "Sslmode");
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
}
