/*
 * PostgreSQL-specific layer shared by the ADO, OLE DB and ODBC builders: typed accessors over the
 * subclass's key map, a host-and-port data source description, and syncing between settings. After
 * parsing, OnInitialized moves the port key into DataSource.Port and brings Ssl and SslMode into
 * line. Before output, CoerceOutput writes the port back and sets the driver name. Setting SslMode
 * always updates Ssl as well.
 */
using ZalneZa.Common.Database.Connection.Internal;
using ZalneZa.Common.Database.PostgreSql;
using System.Data.Common;
using DataSourceDescriptionBase = ZalneZa.Common.Database.Connection.DataSourceDescriptionBase;

namespace ZalneZa.Common.Database.Connection.Postgre
{
	internal abstract class PostgreConnectionStringBuilderBase : ConnectionStringBuilderBase, IPostgreConnectionStringBuilder
	{
		protected PostgreConnectionStringBuilderBase(PostgreConnectionStringBuilderBase other) : base(other)
		{
		}

		protected PostgreConnectionStringBuilderBase()
		{
		}

		public sealed override ProviderType ProviderType
		{
			get { return ProviderType.PostgreSql; }
		}

		public override string UserId
		{
			get { return base.UserId; }
			// User names are stored lower-cased with the invariant culture, so "Admin" becomes
			// "admin"; null stays null.
			set { base.UserId = (value != null) ? value.ToLowerInvariant() : null; }
		}

		public string Database
		{
			get { return GetValue<string>(PostgreProperties.Database, "Database"); }
			// Database names are lower-cased the same way.
			set { SetValue(PostgreProperties.Database, (value != null) ? value.ToLowerInvariant() : null, "Database"); }
		}

		public bool IntegratedSecurity
		{
			get { return GetValue<bool>(PostgreProperties.IntegratedSecurity, "IntegratedSecurity"); }
			set { SetValue(PostgreProperties.IntegratedSecurity, value, "IntegratedSecurity"); }
		}

		public int CommandTimeout
		{
			get { return GetValue<int>(PostgreProperties.CommandTimeout, "CommandTimeout"); }
			set { SetValue(PostgreProperties.CommandTimeout, value, "CommandTimeout"); }
		}

		public string ApplicationName
		{
			get { return GetValue<string>(PostgreProperties.ApplicationName, "ApplicationName"); }
			set { SetValue(PostgreProperties.ApplicationName, value, "ApplicationName"); }
		}

		public bool Ssl
		{
			get { return GetValue<bool>(PostgreProperties.Ssl, "Ssl"); }
			set { SetValue(PostgreProperties.Ssl, value, "Ssl"); }
		}

		public PostgreSqlSslMode SslMode
		{
			get { return GetValue<PostgreSqlSslMode>(PostgreProperties.SslMode, "SslMode"); }
			set
			{
				SetValue(PostgreProperties.SslMode, value, "SslMode");
				// Any mode other than Disable turns Ssl on: Require gives true, Disable gives
				// false.
				Ssl = (value != PostgreSqlSslMode.Disable);
			}
		}

		public new PostgreSqlDataSourceDescription DataSource
		{
			get { return (PostgreSqlDataSourceDescription)base.DataSource; }
		}

		/// <summary>
		/// The as cast returns null if the base copy is not a PostgreSQL builder.
		/// </summary>
		public new IPostgreConnectionStringBuilder DeepCopy()
		{
			return base.DeepCopy() as IPostgreConnectionStringBuilder;
		}

		protected sealed override DataSourceDescriptionBase CreateDataSource(string dataSource)
		{
			return new PostgreSqlDataSourceDescription();
		}

		private IPostgreConnectionProperties PostgreProperties
		{
			get { return (IPostgreConnectionProperties)Properties; }
		}

		protected override void CoerceOutput(DbConnectionStringBuilder builder)
		{
			// The port is kept on DataSource, not in the key map, so it is written to the port key
			// only when it has a value.
			if (DataSource.Port.HasValue)
			{
				SetValue(builder, PostgreProperties.Port, DataSource.Port.Value, PostgreProperties.Port.Name);
			}

			if (Properties.Provider != ConnectionProperty.Unsupported)
			{
				SetValue(builder, Properties.Provider, ConnectionStrings.GetProviderDriverName(DataSourceType, ProviderType, false), Properties.Provider.Name);
			}

			base.CoerceOutput(builder);
		}

		protected override void OnInitialized()
		{
			// The int read falls back to the key default, so with no port key the port becomes
			// 5432; over ODBC, where the key has no default, the port is left unset.
			int port = GetValue<int>(PostgreProperties.Port, "OnInitialized");
			// An explicit port key of 0 is still copied, because the key is present.
			if (port != 0 || ContainsProperty(Builder, PostgreProperties.Port))
			{
				DataSource.Port = port;
			}
			// Sslmode wins when both keys are given. An SSL key alone maps true to Require and
			// false to Disable.
			if (ContainsProperty(Builder, PostgreProperties.SslMode))
			{
				Ssl = (SslMode != PostgreSqlSslMode.Disable);
			}
			else if (ContainsProperty(Builder, PostgreProperties.Ssl))
			{
				SslMode = (Ssl ? PostgreSqlSslMode.Require : PostgreSqlSslMode.Disable);
			}
			else
			{
				SslMode = PostgreSqlSslMode.Disable;
			}

			base.OnInitialized();
		}
	}
}
