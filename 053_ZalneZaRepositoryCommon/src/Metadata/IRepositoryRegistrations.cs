using ZalneZa.Common;
using ZalneZa.Common.Collections;
using System.Collections.Generic;

namespace ZalneZa.Repository.Common.Metadata
{
  /// <summary>
  /// The collection of the Repository registrations that describes the databases.
  /// </summary>
  public interface IRepositoryRegistrations : IEnumerable<IRepositoryRegistration>, IRefreshable
  {
    /// <summary>
    /// Determines whether the collection contains a registration with matching id.
    /// </summary>
    /// <param name="id">The id of the registration.</param>
    /// <returns><see langword="true"/> if the collection contains a registration with matching id; otherwise <see langword="false"/>.</returns>
    bool Contains(ObjectId id);
    /// <summary>
    /// Determines whether the collection contains a registration with matching.
    /// </summary>
    /// <param name="name">The name of the registration.</param>
    /// <returns><see langword="true"/> if the collection contains a registration with matching id; otherwise <see langword="false"/>.</returns>
    bool Contains(string name);
    /// <summary>
    /// Gets the <see cref="IRepositoryRegistration"/> with specified id.
    /// </summary>
    IRepositoryRegistration this[ObjectId id] { get; }
    /// <summary>
    /// Gets the <see cref="IRepositoryRegistration"/> with specified name.
    /// </summary>
    IRepositoryRegistration this[string name] { get; }
    /// <summary>
    /// Finds the <see cref="IRepositoryRegistration"/> with the specified id.
    /// </summary>
    /// <param name="id">The id of the registration.</param>
    /// <returns>The <see cref="IRepositoryRegistration"/> with the specified id.</returns>
    IRepositoryRegistration Find(ObjectId id);
    /// <summary>
    /// Finds the <see cref="IRepositoryRegistration"/> with the specified name.
    /// </summary>
    /// <param name="name">The name of the registration.</param>
    /// <returns>The <see cref="IRepositoryRegistration"/> with the specified name.</returns>
    IRepositoryRegistration Find(string name);
    /// <summary>
    /// Gets the master repository.
    /// </summary>
    /// <value>The master repository.</value>
    IRepositoryRegistration MasterRepository { get; }
    /// <summary>
    /// Gets the number of registrations in a collection.
    /// </summary>
    /// <value>The number of registrations in collection.</value>
    int Count { get; }
  }
}
