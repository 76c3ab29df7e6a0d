/*
 * Builds SQL Server connection strings from a descriptor: one for the server's master catalog
 * under the system user, and one for the named database under the schema user. Each call works on
 * a deep copy of the descriptor's connection string. Credentials are set through the base
 * FillAuthentication, and the basic and Windows overrides here write the builder's login fields.
 */
using ZalneZa.Common.Database.Connection;




namespace ZalneZa.Common.Database.Schema.Internal
{
    internal class SqlServerConnectionStringProvider : ConnectionStringProvider
    {
        public SqlServerConnectionStringProvider(ISqlServerConnectionStringProvider descriptor)
            : base(descriptor)
        {
        }


        public override IConnectionStringBuilder GetSystemConnectionString()
        {
            // Changing a copy leaves the descriptor's own builder free of the credentials and
            // catalog set below.
            var result = Descriptor.ConnectionString.DeepCopy() as ISqlConnectionStringBuilder;

            FillAuthentication(result, Descriptor.SystemUser);

            result.InitialCatalog = "master";

            return result;
        }

        public override IConnectionStringBuilder GetDatabaseConnectionString()
        {
            var result = Descriptor.ConnectionString.DeepCopy() as ISqlConnectionStringBuilder;

            FillAuthentication(result, Descriptor.SchemaUser);

            result.InitialCatalog = Descriptor.DatabaseName;

            return result;
        }

        protected override void FillBasicAuthentication(IConnectionStringBuilder builder, BasicAuthentication user)
        {
            var sqlBuilder = builder as ISqlConnectionStringBuilder;

            sqlBuilder.IntegratedSecurity = false;
            sqlBuilder.UserId = user.UserIdentity;
            sqlBuilder.Password = user.Password;
        }

        /// <summary>
        /// UserId and Password are cleared so that no SQL login stays beside integrated security.
        /// </summary>
        protected override void FillWindowsAuthentication(IConnectionStringBuilder builder, WindowsAuthentication user)
        {
            var sqlBuilder = builder as ISqlConnectionStringBuilder;

            sqlBuilder.IntegratedSecurity = true;
            sqlBuilder.UserId = null;
            sqlBuilder.Password = null;
        }


        /// <summary>
        /// Narrows the base descriptor to the SQL Server interface; the "as" cast yields null for
        /// any other type.
        /// </summary>
        private ISqlServerConnectionStringProvider Descriptor
        {
            get
            {
                return base.Descriptor as ISqlServerConnectionStringProvider;
            }
        }
    }
}
