/*
 * Builds Oracle connection strings for a descriptor. Each Get method deep-copies the descriptor's
 * initial builder and then applies either the system user or the schema user, so the descriptor's
 * own builder is not edited. Unlike the PostgreSQL provider, neither result changes the target
 * database.
 */
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Schema.Internal
{
    internal class OracleConnectionStringProvider : ConnectionStringProvider
    {
        public OracleConnectionStringProvider(IOracleActionsDescriptor descriptor)
            : base(descriptor)
        {
        }

        public override IConnectionStringBuilder GetSystemConnectionString()
        {
            var builder = Descriptor.ConnectionString.DeepCopy() as IOracleConnectionStringBuilder;
            FillAuthentication(builder, Descriptor.SystemUser);
            return builder;
        }

        public override IConnectionStringBuilder GetDatabaseConnectionString()
        {
            var builder = Descriptor.ConnectionString.DeepCopy() as IOracleConnectionStringBuilder;
            FillAuthentication(builder, Descriptor.SchemaUser);
            return builder;
        }

        protected override void FillBasicAuthentication(IConnectionStringBuilder builder, BasicAuthentication user)
        {
            builder.UserId = user.UserIdentity;
            builder.Password = user.Password;
        }

        /// <summary>
        /// Windows users add nothing here, so the copy keeps whatever user id and password the
        /// initial builder already held.
        /// </summary>
        protected override void FillWindowsAuthentication(IConnectionStringBuilder builder, WindowsAuthentication user)
        {
            // NOP
        }
    }
}
