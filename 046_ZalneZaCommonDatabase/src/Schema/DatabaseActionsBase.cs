using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Shared base for creators and cleaners. It opens non-pooled managers against the target
    /// database or the system database.
    /// </summary>
    internal abstract class DatabaseActionsBase<TDatabaseManager, TActionsDescriptor>
        where TDatabaseManager : class, IDatabaseManager
        where TActionsDescriptor : DatabaseActionsDescriptor
    {
        protected DatabaseActionsBase(TActionsDescriptor descriptor)
        {
            Descriptor = descriptor;
            DescriptorValidator = new DescriptorValidator(GetType(), Descriptor.Provider);
        }

        public TActionsDescriptor Descriptor { get; private set; }
        public ProviderType ProviderType
        {
            get { return Descriptor.Provider; }
        }

        internal DescriptorValidator DescriptorValidator { get; private set; }

        /// <summary>
        /// Create manager for connecting directly to the database.
        /// If the connection cannot be established, schema user and basic credentials descriptor is thrown.
        /// </summary>
        /// <returns>database createor</returns>
        protected TDatabaseManager GetSchemaManager()
        {
            IConnectionStringBuilder builder = Descriptor.GetDatabaseConnectionStringBuilder();
            // With pooling on, a connection can stay open after use and block dropping the
            // database.
            builder.Pooling = false; // IMPORTANT IF THE POOLING IS ENABLED, THE ACTUAL CONNECTION TO THE DATABASE IS NEVER CLOSED. DEAD-LOCK CAN HAPPEN.

            TDatabaseManager manager = CommonDatabase.GetDatabaseManager(builder) as TDatabaseManager;
            if (manager == null || !manager.TryConnection(false))
            {
                // Expected to throw. If it returned instead, a null or unconnected manager would
                // be returned.
                DescriptorValidator.ThrowCannotConnectDatabaseWithSchemaUser(Descriptor);
            }
            return manager;
        }

        /// <summary>
        /// Create manager for connecting to master database.
        /// If the connection cannot be established, system user and basic credentials descriptor is thrown.
        /// </summary>
        /// <returns>database creator</returns>
        protected TDatabaseManager GetSystemManager()
        {
            IConnectionStringBuilder builder = Descriptor.GetSystemConnectionStringBuilder();
            builder.Pooling = false; // IMPORTANT IF THE POOLING IS ENABLED, THE ACTUAL CONNECTION TO THE DATABASE IS NEVER CLOSED. DEAD-LOCK CAN HAPPEN.

            TDatabaseManager manager = CommonDatabase.GetDatabaseManager(builder) as TDatabaseManager;
            if (manager == null || !manager.TryConnection(false))
            {
                DescriptorValidator.ThrowCannotConnectDatabaseWithSystemUser(Descriptor);
            }
            return manager;
        }
    }
}
