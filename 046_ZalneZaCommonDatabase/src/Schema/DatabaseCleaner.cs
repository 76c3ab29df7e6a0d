/*
 * Base for provider-specific database droppers. Drop runs Validate and then the subclass's
 * ExecuteActions. Validate rejects a descriptor with no drop actions before handing over to
 * ExecuteValidation. The typed descriptor is also exposed through IDatabaseCleaner as a plain
 * DropDatabaseDescriptor.
 */
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Exceptions;
using ZalneZa.Common.Database.Schema.Exceptions;

namespace ZalneZa.Common.Database.Schema
{
    internal abstract class DatabaseCleaner<TDatabaseManager, TDropDatabaseDescriptor> : DatabaseActionsBase<TDatabaseManager, TDropDatabaseDescriptor>, IDatabaseCleaner
        where TDatabaseManager : class, IDatabaseManager
        where TDropDatabaseDescriptor : DropDatabaseDescriptor
    {
        protected DatabaseCleaner(TDropDatabaseDescriptor descriptor)
            : base(descriptor)
        {
            // Starts false; callers change it through the public setter before calling Drop.
            SkipNonExisting = false;
        }

        /// <summary>
        /// Drops a database.
        /// </summary>
        public void Drop()
        {
            // Validation comes first, so an invalid descriptor throws before any drop action runs.
            Validate();
            ExecuteActions();
        }
        /// <summary>
        /// Validate passed descriptor for drop operation.
        /// </summary>
        public void Validate()
        {
            // Actions equal to None means nothing to do. This check runs before any subclass
            // validation.
            if (Descriptor.Actions == DropDatabaseAction.None)
            {
                throw new InvalidDatabaseDescriptorException(GetType(), "There is no action defined in drop database descriptor.");
            }
            ExecuteValidation();
        }

        /// <summary>
        /// Indicates if drop operation should throw an exception that database does not exist.
        /// </summary>
        public bool SkipNonExisting { get; set; }

        DropDatabaseDescriptor IDatabaseCleaner.Descriptor
        {
            get
            {
                return Descriptor;
            }
        }

        protected abstract void ExecuteValidation();

        protected abstract void ExecuteActions();
    }
}
