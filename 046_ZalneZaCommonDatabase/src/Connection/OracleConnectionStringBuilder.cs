using System.Collections.Generic;
using ZalneZa.Common.Database.Oracle;

namespace ZalneZa.Common.Database.Connection
{
	/// <summary>
	/// Oracle flavour of the builder. It supplies the key names, the defaults and the DBA Privilege
	/// cleanup for output.
	/// </summary>
	internal sealed class OracleConnectionStringBuilder : ConnectionStringBuilderBase, IOracleConnectionStringBuilder
	{
		#region constructors and initalization

		public OracleConnectionStringBuilder()
		{
		}

		public OracleConnectionStringBuilder(string connString)
			: base(connString)
		{
		}

		private OracleConnectionStringBuilder(System.Data.Common.DbConnectionStringBuilder builder) : base(builder)
		{
			
		}

		#endregion

		#region properties

		/// <summary>
		/// determines the number of the connection objects in a pool that will decremement when when the pool faiils to get a connection object 
		/// 
		/// default value is 1
		/// </summary>
		public int DecrPoolSize
		{
			get { return GetConnPropertyValue<int>(ConnectionStringBuilder, DecrPoolSizeProperty); }
			set { SetConnPropertyValue(ConnectionStringBuilder, DecrPoolSizeProperty, value); }
		}

		/// <summary>
		/// Determins the number of connection objects in a pool that will be created when the pool fails to get a connection object
		/// 
		/// default value is 5
		/// </summary>
		public int IncrPoolSize
		{
			get { return GetConnPropertyValue<int>(ConnectionStringBuilder, IncrPoolSizeProperty); }
			set { SetConnPropertyValue(ConnectionStringBuilder, IncrPoolSizeProperty, value); }
		}
		
		/// <summary>
		/// Determines the DBA Privilege for the connections in the Oracle connection string
		/// 
		/// default value is "Default"
		/// 
		/// This property will never be return in the connection string iif its value is set to "Default".
		/// </summary>
		public OracleDbaPrivilege DbaPrivilege
		{
			// Parsing ignores case and throws when the key holds an unknown name. A missing
			// key gives null, which also throws.
			get { return (OracleDbaPrivilege)System.Enum.Parse(typeof (OracleDbaPrivilege), GetConnPropertyValue<string>(ConnectionStringBuilder, DbaPrivilegeProperty), true); }
			set { SetConnPropertyValue(ConnectionStringBuilder, DbaPrivilegeProperty, value); }
		}
		
		/// <summary>
		/// Determines if the connection string should use an advanced connection string in the datasource property,
		/// that is for use for e.g. Oracle RAC instances with multiple DataSource values.
		/// </summary>
		public bool AdvanceDataSource
		{
			// The test is ordinal and case-sensitive, so a lowercase "(description=" is not
			// detected.
			get { return DataSource.IndexOf("(DESCRIPTION=", System.StringComparison.Ordinal) > -1; }
		}

		public OracleNetServiceDescription GetOracleNetServiceDescription()
		{
			if (AdvanceDataSource)
			{
				var temp = new OracleNetServiceDescription();
				// The result of TryParse is ignored, so a text that fails to parse still returns a
				// possibly partial description.
				temp.TryParse(DataSource);
				return temp;
			}
			return null;
		}
		#endregion

		#region methods

		public override ProviderType ProviderType
		{
			get { return ProviderType.Oracle; }
		}

		protected override Dictionary<PropertyDescriptor, object> GetDefaultValues()
		{
			return DefaultValues;
		}

		#endregion

		#region static data

		private static readonly PropertyDescriptor PersistSecurityInfoProperty = new PropertyDescriptor("Persist Security Info");
		/// <summary>
		/// "Server" is accepted as an alias when reading, but new entries are always written as
		/// "Data Source".
		/// </summary>
		private static readonly PropertyDescriptor DataSourceProperty = new PropertyDescriptor("Data Source","Server");
		private static readonly PropertyDescriptor UserIdProperty = new PropertyDescriptor("User ID");
		private static readonly PropertyDescriptor ConnectTimeoutProperty = new PropertyDescriptor("Connection Timeout");
		private static readonly PropertyDescriptor ConnectionLifetimeProperty = new PropertyDescriptor("Connection Lifetime");
		private static readonly PropertyDescriptor PasswordProperty = new PropertyDescriptor("Password");
		private static readonly PropertyDescriptor DbaPrivilegeProperty = new PropertyDescriptor("DBA Privilege");
		private static readonly PropertyDescriptor DecrPoolSizeProperty = new PropertyDescriptor("Decr Pool Size");
		private static readonly PropertyDescriptor IncrPoolSizeProperty = new PropertyDescriptor("Incr Pool Size");

		/// <summary>
		/// These defaults are added for every missing key on construction and on Initialize, so
		/// every property has a value. The dictionary is static and shared, so it must not be
		/// changed at run time.
		/// </summary>
		private static readonly Dictionary<PropertyDescriptor, object> DefaultValues = new Dictionary<PropertyDescriptor, object>
		{
			{DataSourceProperty, string.Empty},
			{UserIdProperty, string.Empty},
			{PasswordProperty, string.Empty},
			{PersistSecurityInfoProperty, true},
			{ConnectTimeoutProperty, 15},
			{ConnectionLifetimeProperty, 0},
			{PoolingProperty, true},
			{EnlistProperty, false},
			{MaxPoolSizeProperty, 100},
			{MinPoolSizeProperty, 0},
			{DbaPrivilegeProperty,"Default"},
			{DecrPoolSizeProperty, 1},
			{IncrPoolSizeProperty, 5}
		};

		#endregion

		#region forwarded properties
		protected override PropertyDescriptor ConnectionLifetimePropertyDesc
		{
			get { return ConnectionLifetimeProperty; }
		}

		protected override PropertyDescriptor ConnectTimeoutPropertyDesc
		{
			get { return ConnectTimeoutProperty; }
		}

		protected override PropertyDescriptor DataSourcePropertyDesc
		{
			get { return DataSourceProperty; }
		}

		protected override PropertyDescriptor PasswordPropertyDesc
		{
			get { return PasswordProperty; }
		}

		protected override PropertyDescriptor PersistSecurityInfoPropertyDesc
		{
			get { return PersistSecurityInfoProperty; }
		}

		protected override PropertyDescriptor UserIdPropertyDesc
		{
			get { return UserIdProperty; }
		}

		protected override ConnectionStringBuilderBase CreateNewBuilder(System.Data.Common.DbConnectionStringBuilder builder)
		{
			return new OracleConnectionStringBuilder(builder);
		}


		protected override IEnumerable<PropertyDescriptor> DeepCopyProperties
		{
			get
			{
				// This list decides what survives into GetFull and the other outputs. A new
				// property must be added here or it will be silently lost from the output.
				return new List<PropertyDescriptor>
				{
					DataSourceProperty,
					ProviderProperty,
					UserIdProperty,
					PasswordProperty,
					DbaPrivilegeProperty,
					PersistSecurityInfoProperty,
					ConnectTimeoutProperty,
					EnlistProperty,
					PoolingProperty,
					MinPoolSizeProperty,
					MaxPoolSizeProperty,
					DecrPoolSizeProperty,
					IncrPoolSizeProperty,
					ConnectionLifetimeProperty
				};
			}
		}

		protected override void DoSpecificOutputValidation(System.Data.Common.DbConnectionStringBuilder builder)
		{

			// "Default" is stripped from the output in any case. The removal acts only on the
			// copy, so DbaPrivilege still reads back as Default.
			if (ContainsProperty(builder, DbaPrivilegeProperty) && GetConnPropertyValue<string>(builder, DbaPrivilegeProperty).ToLowerInvariant() == "default")
			{
				RemoveProperty(builder, DbaPrivilegeProperty);
			}
		}

		#endregion

	}
}
