/*
 * Builds PostgreSQL connection strings for a descriptor. Each Get method deep-copies the
 * descriptor's initial builder, fills in credentials for the system or schema user, and then
 * points the copy at a database. System connections target the "postgres" database, and database
 * connections target the descriptor's DatabaseName.
 */
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Schema.Internal
{
    internal class PostgreSqlConnectionStringProvider : ConnectionStringProvider
    {
        #region Construction

        public PostgreSqlConnectionStringProvider(IPostgreSqlActionsDescriptor descriptor)
            : base(descriptor)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Narrows the stored descriptor to the PostgreSQL interface so that DatabaseName is
        /// reachable. The constructor only accepts that interface.
        /// </summary>
        private IPostgreSqlActionsDescriptor Descriptor => base.Descriptor as IPostgreSqlActionsDescriptor;

        #endregion

        #region Methods

        public override IConnectionStringBuilder GetSystemConnectionString()
        {
            var builder = Descriptor.ConnectionString.DeepCopy() as IPostgreConnectionStringBuilder;
            FillAuthentication(builder, Descriptor.SystemUser);
            // The database is set even when SystemUser is null and no credentials were filled in.
            builder.Database = "postgres";
            return builder;
        }

        public override IConnectionStringBuilder GetDatabaseConnectionString()
        {
            var builder = Descriptor.ConnectionString.DeepCopy() as IPostgreConnectionStringBuilder;
            FillAuthentication(builder, Descriptor.SchemaUser);
            builder.Database = Descriptor.DatabaseName;
            return builder;
        }

        protected override void FillBasicAuthentication(IConnectionStringBuilder builder, BasicAuthentication user)
        {
            var pgBuilder = builder as IPostgreConnectionStringBuilder;
            // Integrated security is switched off so that a copy which had it on now carries the
            // given name and password instead.
            pgBuilder.IntegratedSecurity = false;
            pgBuilder.UserId = user.UserIdentity;
            pgBuilder.Password = user.Password;
        }

        protected override void FillWindowsAuthentication(IConnectionStringBuilder builder, WindowsAuthentication user)
        {
            var pgBuilder = builder as IPostgreConnectionStringBuilder;
            pgBuilder.IntegratedSecurity = true;
            // The user name and password are cleared, so integrated security is the only
            // credential left on the copy.
            pgBuilder.UserId = null;
            pgBuilder.Password = null;
        }

        #endregion
    }
}
