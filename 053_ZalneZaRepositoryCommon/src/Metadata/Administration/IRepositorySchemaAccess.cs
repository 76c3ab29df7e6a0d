using ZalneZa.Common.Database.Connection;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
  /// <summary>
  /// Provides information and access to repository database schema.
  /// </summary>
  public interface IRepositorySchemaAccess
  {
    /// <summary>
    /// Gets the repository mode.
    /// </summary>
    /// <param name="connection">The connection.</param>
    /// <returns>The mode based on information in database.</returns>
    RepositoryMode GetRepositoryMode(IConnectionStringBuilder connection);
    /// <summary>
    /// Sets the service oriented arhitecture mode.
    /// </summary>
    /// <param name="connection">The connection instance.</param>
    /// <param name="mode">The SOA mode.</param>
    /// <returns><see langword="true"/> if operation succedded; <see langword="false"/> otherwise.</returns>
    bool SetRepositoryMode(IConnectionStringBuilder connection, RepositoryMode mode);
    /// <summary>
    /// Gets the compatibility error.
    /// </summary>
    /// <param name="connection">The connection instance.</param>
    /// <returns>The container that SSO conversion and SSO mode is enabled.</returns>
    CompatibilityErrorType GetCompatibilityError(IConnectionStringBuilder connection);
    /// <summary>
    /// Gets information about the repository schema inside the database.
    /// </summary>
    /// <param name="connection">The connection string to connect to repository.</param>
    /// <returns>The status about the schema.</returns>
    RepositorySchemaStatusDescriptor GetSchemaStatus(IConnectionStringBuilder connection);
  }
}
