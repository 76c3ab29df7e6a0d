using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Security;

namespace ZalneZa.Repository.Common.Metadata
{
  /// <summary>
  /// The Repository registration used to describe the databases where the repository catalog is stored.
  /// </summary>
  public interface IRepositoryRegistration : ITypedServiceProvider
  {
    /// <summary>
    /// Gets the unique repository id.
    /// </summary>
    ObjectId Id { get; }
    /// <summary>
    /// Gets the unique repository name.
    /// </summary>
    string Name { get; }
    /// <summary>
    /// Gets the UniqueName for the repository.
    /// </summary>
    string UniqueName { get; }
    /// <summary>
    /// Gets the repository description.
    /// </summary>
    string Description { get; }
    /// <summary>
    /// Gets the refs of the authentication systems allowed to login.
    /// </summary>
    IEnumerable<ObjectId> AuthenticationSystems { get; }
    /// <summary>
    /// Gets the authentication systems allowed to login.
    /// </summary>
    IEnumerable<AuthenticationSystem> AuthenticationSystemsEx { get; }
    /// <summary>
    /// Gets a value indicating whether this is master repository.
    /// </summary>
    bool IsMaster { get; }
    /// <summary>
    /// Gets the activation state.
    /// </summary>
    RepositoryRegistrationState State { get; }
  }
}
