using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
  /// <summary>
  /// Management interface for the Repository registrations which defined on a specified database.
  /// </summary>
  public interface IRepositoryRegistrationsEx : IEnumerable<IRepositoryRegistrationEx>, IRefreshable
  {
    /// <summary>
    /// Gets the number of registrations in a collection.
    /// </summary>
    int Count { get; }
    /// <summary>
    /// Gets the <see cref="IRepositoryRegistrationEx"/> with the specified name.
    /// </summary>
    IRepositoryRegistrationEx this[string name] { get; }
    /// <summary>
    /// Gets the <see cref="IRepositoryRegistrationEx"/> with the specified id.
    /// </summary>
    IRepositoryRegistrationEx this[ObjectId id] { get; }
    /// <summary>
    /// Finds the specified registration with id.
    /// </summary>
    /// <param name="id">The registration id.</param>
    /// <returns>Descriptor with matching id or <see langword="null" />.</returns>
    IRepositoryRegistrationEx Find(ObjectId id);
    /// <summary>
    /// Finds the specified registration with name.
    /// </summary>
    /// <param name="name">The registration name.</param>
    /// <returns>Registration ex object.</returns>
    IRepositoryRegistrationEx Find(string name);
    /// <summary>
    /// Gets the <see cref="IRepositoryRegistrationEx"/> with the specified id.
    /// Throws an exception if not found.
    /// </summary>
    /// <param name="id">The registration id.</param>
    /// <returns>Registration ex object.</returns>
    IRepositoryRegistrationEx GetOrThrow(ObjectId id);
    /// <summary>
    /// Determines whether a registration with the specified name exists.
    /// </summary>
    /// <param name="name">The name of the registration to check for.</param>
    /// <returns><see langword="true"/> if the specified registration exists; otherwise, <see langword="false"/>.</returns>
    bool Contains(string name);
    /// <summary>
    /// Determines whether a registration with the specified id exists.
    /// </summary>
    /// <param name="id">The identifier of the registration to check for.</param>
    /// <returns><see langword="true"/> if the specified registration exists; otherwise, <see langword="false"/>.</returns>
    bool Contains(ObjectId id);
    /// <summary>
    /// Adds a registration to the specified tenant.
    /// </summary>
    /// <param name="tenant">The tenant.</param>
    /// <param name="name">The name of the registration.</param>
    /// <param name="description">The description of registration.</param>
    /// <param name="builder">The connection string builder.</param>
    /// <returns>Newly added connection string packet.</returns>
    IRepositoryRegistrationEx Add(Tenant tenant, string name, string description, IConnectionStringBuilder builder);
    /// <summary>
    /// Creates new connection descriptor and an empty repository schema.
    /// Note that the default descriptor flags are used since the schema creation is performed prior to repository registration being available at service.
    /// </summary>
    /// <param name="tenant">The tenant.</param>
    /// <param name="name">The name of the registration.</param>
    /// <param name="description">The description of registration.</param>
    /// <param name="descriptor">The schema descriptor.</param>
    /// <returns>Registration ex object.</returns>
    IRepositoryRegistrationEx Create(Tenant tenant, string name, string description, CreateDatabaseDescriptor descriptor);
    /// <summary>
    /// Imports a registration from the encrypted definition.
    /// </summary>
    /// <param name="tenant">The tenant.</param>
    /// <param name="cryptedDefinition">The definition.</param>
    /// <returns>Registration ex object.</returns>
    IRepositoryRegistrationEx Import(Tenant tenant, string cryptedDefinition);
    /// <summary>
    /// Creates the repository schema in the database.
    /// </summary>
    /// <param name="descriptor">The schema options.</param>
    /// <exception cref="RepositoryDatabaseException">Thrown when an exception occurs during creation of tables.</exception>
    /// <exception cref="DatabaseException">Base class for all database errors.</exception>
    void CreateRepositorySchema(CreateDatabaseDescriptor descriptor);
    /// <summary>
    /// Drops the repository schema from the database.
    /// </summary>
    /// <param name="descriptor">The schema options.</param>
    void DropRepositorySchema(DropDatabaseDescriptor descriptor);
    /// <summary>
    /// Trys to connect to data source.
    /// </summary>
    /// <param name="connection">The connection string builder.</param>
    /// <returns><see langword="true" /> on success; otherwise <see langword="false" />.</returns>
    bool TryConnection(IConnectionStringBuilder connection);
  }
}
