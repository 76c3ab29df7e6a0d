/*
 * Extension methods that turn create and drop descriptors into a creator or a cleaner by
 * delegating to DatabaseBuilder.FromDescriptor.
 */
namespace ZalneZa.Common.Database.Schema
{
    public static class DatabaseActionsDescriptorExtensions
    {
        public static IDatabaseCreator ToDatabaseCreator(this CreateDatabaseDescriptor descriptor)
        {
            return DatabaseBuilder.FromDescriptor(descriptor);
        }

        public static IDatabaseCleaner ToDatabaseCleaner(this DropDatabaseDescriptor descriptor)
        {
            return DatabaseBuilder.FromDescriptor(descriptor);
        }
    }
}
