/*
 * Shared base of the ADO, ODBC and OLE DB SQL Server builders. Each typed property reads and
 * writes through GetValue and SetValue, using the keyword table a subclass returns from
 * Properties, seen here as SqlProperties. UseNativeProvider is held on the object, not in the
 * connection string. It is copied by the copy constructor, gates IsClusterEnabled, and helps
 * choose the driver name that CoerceOutput writes. CoerceOutput reshapes the integrated security
 * and provider entries before the base class finishes the output.
 */
using System.Data.Common;
using System.Data.SqlClient;
using ZalneZa.Common.Database.Connection.Internal;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Common.Database.Connection.SqlServer
{
    internal abstract class SqlConnectionStringBuilderBase : ConnectionStringBuilderBase, ISqlConnectionStringBuilder
    {
        /// <summary>
        /// UseNativeProvider is carried over from the copied builder, so a copy stays on the
        /// same driver as its source.
        /// </summary>
        protected SqlConnectionStringBuilderBase(SqlConnectionStringBuilderBase other)
            : base(other)
        {
            UseNativeProvider = other.UseNativeProvider;
        }

        protected SqlConnectionStringBuilderBase()
        {
            // A new builder starts on the non-native provider until a caller or the
            // IsClusterEnabled setter changes it.
            UseNativeProvider = false;
        }

        public sealed override ProviderType ProviderType { get { return ProviderType.SqlServer; } }

        /// <summary>
        /// The dataSource text is not used: every SQL Server builder gets a fresh, empty
        /// SqlServerDataSourceDescription, and sealing stops subclasses from changing that.
        /// </summary>
        protected sealed override DataSourceDescriptionBase CreateDataSource(string dataSource)
        {
            return new SqlServerDataSourceDescription();
        }

        public string InitialCatalog
        {
            get { return GetValue<string>(SqlProperties.InitialCatalog); }
            set { SetValue(SqlProperties.InitialCatalog, value); }
        }

        public bool Encrypt
        {
            get { return GetValue<bool>(SqlProperties.Encrypt); }
            set { SetValue(SqlProperties.Encrypt, value); }
        }

        public bool ConnectionReset
        {
            get { return GetValue<bool>(SqlProperties.ConnectionReset); }
            set { SetValue(SqlProperties.ConnectionReset, value); }
        }

        public bool PersistSecurityInfo
        {
            get { return GetValue<bool>(SqlProperties.PersistSecurityInfo); }
            set { SetValue(SqlProperties.PersistSecurityInfo, value); }
        }

        public bool IntegratedSecurity
        {
            get
            {
                //Integrated Security=SSPI is equivalent to Trusted_Connection=Yes.
                if ("sspi".EqualsNoCase(GetValue<string>(SqlProperties.IntegratedSecurity)))
                {
                    return true;
                }
                return GetValue<bool>(SqlProperties.IntegratedSecurity);
            }
            set { SetValue(SqlProperties.IntegratedSecurity, value); }
        }

        public bool MultiSubnetFailover
        {
            get { return GetValue<bool>(SqlProperties.MultiSubnetFailover); }
            set { SetValue(SqlProperties.MultiSubnetFailover, value); }
        }

        public ApplicationIntent ApplicationIntent
        {
            get { return GetValue<ApplicationIntent>(SqlProperties.ApplicationIntent); }
            set { SetValue(SqlProperties.ApplicationIntent, value); }
        }

        /// <summary>
        /// Gets/Sets Cluster awareness state, this property takes affect only when UseNativeProvider is set to true or when the connection is native
        /// </summary>
        public bool IsClusterEnabled
        {
            get
            {
                // Both keys must hold values before MultiSubnetFailover is consulted at all.
                if (!HasValue(SqlProperties.ApplicationIntent) ||
                    !HasValue(SqlProperties.MultiSubnetFailover))
                {
                    return false;
                }
                // Outside the Ado type the native provider is required: an ODBC builder with both
                // keys set and MultiSubnetFailover=true but UseNativeProvider false reports false.
                if (DataSourceType != DataSourceType.Ado && !UseNativeProvider)
                {
                    return false;
                }
                return MultiSubnetFailover;
            }
            set
            {
                // Enabling writes three values together; disabling clears only MultiSubnetFailover
                // and leaves ApplicationIntent and UseNativeProvider as they were, which is enough
                // for the getter to return false.
                if (value)
                {
                    ApplicationIntent = ApplicationIntent.ReadWrite; //readonly is irrelevent from db-server perspective so default is ReadWrite
                    MultiSubnetFailover = true;
                    UseNativeProvider = true;
                }
                else
                {
                    MultiSubnetFailover = false;
                }
            }
        }

        /// <summary>
        /// A controlled access method that returns a <see cref="DataSource"/> from the internal data source descriptions array
        /// </summary>
        public new SqlServerDataSourceDescription DataSource { get { return (SqlServerDataSourceDescription)base.DataSource; } }

        /// <summary>
        /// Hides the base DeepCopy to return the SQL interface; the as cast gives null if the base
        /// copy does not implement it.
        /// </summary>
        public new ISqlConnectionStringBuilder DeepCopy()
        {
            return base.DeepCopy() as ISqlConnectionStringBuilder;
        }

        public bool UseNativeProvider { get; set; }

        /// <summary>
        /// The cast throws InvalidCastException if a subclass's Properties does not implement
        /// ISqlServerConnectionProperties; the ADO, ODBC and OLE DB subclasses all return such an
        /// object.
        /// </summary>
        protected ISqlServerConnectionProperties SqlProperties { get { return (ISqlServerConnectionProperties)Properties; } }

        protected override void CoerceOutput(DbConnectionStringBuilder builder)
        {
            // Integrated security is rewritten only when the output already has that key: true is
            // written as "sspi", or as bool true for ODBC, under the property's Name; false
            // removes the key.
            if (ContainsProperty(builder, SqlProperties.IntegratedSecurity))
            {
                if (IntegratedSecurity)
                {
                    SetValue(builder,
                             SqlProperties.IntegratedSecurity,
                             DataSourceType == Database.DataSourceType.Odbc ? true : "sspi",
                        //odbc requires bool for security
                             SqlProperties.IntegratedSecurity.Name);
                }
                else
                {
                    RemoveProperty(builder, SqlProperties.IntegratedSecurity);
                }
            }
            // Provider is Unsupported for ADO strings, so only ODBC (under Driver) and OLE DB get
            // a driver name, chosen from the data source type, SQL Server and UseNativeProvider.
            if (Properties.Provider != ConnectionProperty.Unsupported)
            {
                SetValue(builder,
                         Properties.Provider,
                         ConnectionStrings.GetProviderDriverName(DataSourceType, ProviderType, UseNativeProvider),
                         Properties.Provider.Name);
            }
            // The base runs last, after both rewrites are in the builder.
            base.CoerceOutput(builder);
        }
    }
}
