using System;
using ZalneZa.Common.Database.Common;

namespace ZalneZa.Common.Database.Schema
{
    /// <summary>
    /// Drops all database objects.
    /// </summary>
    public interface IDatabaseCleaner
    {
        /// <summary>
        /// Gets the database provider type.
        /// </summary>
        ProviderType ProviderType { get; }

        /// <summary>
        /// Gets <see cref="DropDatabaseDescriptor"/> that contains the info about how to clean a database.
        /// </summary>
        DropDatabaseDescriptor Descriptor { get; }

        /// <summary>
        /// When true, objects listed in the Descriptor but absent from the database are ignored;
        /// otherwise Drop may fail on them.
        /// </summary>
        bool SkipNonExisting { get; set; }

        /// <summary>
        /// Drops the database content.
        /// </summary>
        void Drop();

        /// <summary>
        /// Validates the <see cref="Descriptor"/>.
        /// </summary>
        void Validate();
    }

    /// <summary>
    /// Creates a database according to its Descriptor. Call Validate before Create.
    /// </summary>
    public interface IDatabaseCreator
    {
        /// <summary>
        /// Gets the database provider type.
        /// </summary>
        ProviderType ProviderType { get; }

        /// <summary>
        /// Gets <see cref="CreateDatabaseDescriptor"/> that contains the info about how to create a database.
        /// </summary>
        CreateDatabaseDescriptor Descriptor { get; }

        /// <summary>
        /// Creates database.
        /// </summary>
        void Create();

        /// <summary>
        /// Validates the <see cref="Descriptor"/>.
        /// </summary>
        void Validate();

        /// <summary>
        /// The initializer is given a manager for the new database, so that its schema can be built
        /// after creation.
        /// </summary>
        void SetSchemaInitializer(Action<IDatabaseManager> schemaInitializer);

        /// <summary>
        /// When true, a failure during Create drops what was created so far.
        /// </summary>
        bool RollbackOnFailure { get; set; }

    }
}
