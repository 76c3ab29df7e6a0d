/*
 * Holds the keyword table that the ADO and OLE DB SQL Server builders read and write through. Each
 * setting is paired with the keywords it accepts and, for some, a value passed ahead of them. The
 * oleDb flag decides which settings exist: OLE DB gains the Provider keyword and loses
 * MultiSubnetFailover and ApplicationIntent, which become Unsupported, while ADO is the reverse.
 * Each builder type keeps one static instance, so these properties are set only in this
 * constructor and shared by all its builders.
 */
using ZalneZa.Common.Database.Connection.Internal;

namespace ZalneZa.Common.Database.Connection.SqlServer
{
    internal class SqlConnectionProperties : ConnectionPropertiesBase, ISqlServerConnectionProperties
    {
        public SqlConnectionProperties(bool oleDb)
        {
            // With oleDb false, Provider is Unsupported, which makes CoerceOutput in
            // SqlConnectionStringBuilderBase skip writing a provider name for ADO strings.
            Provider = oleDb ? Prop("Provider") : Unsupported;

            UserId = Prop("User ID", "UID");
            ConnectionLifetime = Prop(30, "Connection Lifetime", "Load Balance Timeout");
            ConnectTimeout = Prop(15, "Connection Timeout", "Connect Timeout", "Timeout");
            // The object cast keeps "localhost" from being read as one more keyword name; it is
            // the value passed ahead of the keyword list, as 30 and 15 are above.
            DataSource = Prop((object)"localhost", "Data Source", "Server", "Address", "Addr", "Network Address");
            Enlist = Prop(false, "Enlist");
            MaxPoolSize = Prop(100, "Max Pool Size");
            MinPoolSize = Prop(0, "Min Pool Size");
            Password = Prop("Password", "PWD");
            ConnectionReset = Prop(true, "Connection Reset");
            PersistSecurityInfo = Prop(true, "Persist Security Info", "PersistSecurityInfo");
            Pooling = Prop(true, "Pooling");
            InitialCatalog = Prop("Initial Catalog", "Database");
            Encrypt = Prop("Encrypt");
            IntegratedSecurity = Prop("Integrated Security", "Trusted_Connection");
            if (!oleDb)
            {
                MultiSubnetFailover = Prop(false, "MultiSubnetFailover");
                ApplicationIntent = Prop(System.Data.SqlClient.ApplicationIntent.ReadWrite, "ApplicationIntent");
            }
            else
            {
                MultiSubnetFailover = Unsupported;
                ApplicationIntent = Unsupported;
            }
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
        public ConnectionProperty InitialCatalog { get; private set; }
        public ConnectionProperty Encrypt { get; private set; }
        public ConnectionProperty ConnectionReset { get; private set; }
        public ConnectionProperty IntegratedSecurity { get; private set; }
        public ConnectionProperty MultiSubnetFailover { get; private set; }
        public ConnectionProperty ApplicationIntent { get; private set; }
    }
}
