using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Database.Schema;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Common.Metadata.Administration
{
  /// <summary>
  /// Registration for the Repository on a specified database.
  /// </summary>
  public interface IRepositoryRegistrationEx
  {
    /// <summary>
    /// Gets the unique repository id.
    /// </summary>
    ObjectId Id { get; }
    /// <summary>
    /// Gets or sets the unique repository name.
    /// </summary>
    /// <value>The unique repository name.</value>
    string Name { get; set; }
    /// <summary>
    /// Gets the unique repository name.
    /// </summary>
    string UniqueName { get; }
    /// <summary>
    /// Gets or sets the repository description.
    /// </summary>
    /// <value>The repository description.</value>
    string Description { get; set; }
    /// <summary>
    /// Gets or sets the tenant.
    /// </summary>
    Tenant Tenant { get; set; }
    /// <summary>
    /// Gets or sets the connection.
    /// </summary>
    /// <value>The connection.</value>
    ConnectionStringPacket Connection { get; set; }
    /// <summary>
    /// Gets or sets the connection string.
    /// </summary>
    /// <value>The connection string.</value>
    string ConnectionString { get; set; }
    /// <summary>
    /// Gets or sets the database type.
    /// </summary>
    /// <value>The type of the database.</value>
    ProviderType Provider { get; set; }
    /// <summary>
    /// Gets the authentication systems allowed to login.
    /// </summary>
    IEnumerable<ObjectId> AuthenticationSystems { get; }
    /// <summary>
    /// Gets the authentication systems allowed to login.
    /// </summary>
    IEnumerable<AuthenticationSystem> AuthenticationSystemsEx { get; }
    /// <summary>
    /// Gets or sets the applications registered on this Repository.
    /// </summary>
    ApplicationDescriptor[] Applications { get; set; }
    /// <summary>
    /// Gets or sets the activation state.
    /// </summary>
    /// <value>The state of the activation.</value>
    RepositoryRegistrationState State { get; set; }
    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="IRepositoryRegistrationEx"/> is master repository, contains all the SsoUserGroup objects.
    /// </summary>
    /// <value><see langword="true"/> if master repository; otherwise, <see langword="false"/>.</value>
    bool IsMaster { get; set; }
    /// <summary>
    /// Serializes the registration to string.
    /// </summary>
    /// <returns>Xml in string format.</returns>
    string Export();
    /// <summary>
    /// Saves the database changes to the registration database and the registration database file (if databases are reachable).
    /// </summary>
    void Save();
    /// <summary>
    /// Saves the database changes to the registration database and the registration database file (if databases are reachable).
    /// </summary>
    void Save(RepositoryRegistrationSaveArguments arguments);
    /// <summary>
    /// Deletes the repository registration. The repository schema as destroyed if there is a connection with database.
    /// </summary>
    /// <returns>New database status.</returns>
    bool Remove();
    /// <summary>
    /// Gets the status about the database schema.
    /// </summary>
    /// <returns>The database status.</returns>
    RepositoryDatabaseSchemaStatus GetDatabaseSchemaStatus();
    /// <summary>
    /// Gets the status descriptor of this repository's schema.
    /// </summary>
    /// <returns>Descriptor for repository schema status.</returns>
    RepositorySchemaStatusDescriptor GetDatabaseSchemaStatusEx();
    /// <summary>
    /// Creates the repository schema in the database (off-line mode) and the tenant database files in the Tenant folder.
    /// </summary>
    /// <param name="descriptor">The creation arguments.</param>
    void CreateRepositorySchema(CreateDatabaseDescriptor descriptor);
    /// <summary>
    /// Deletes the repository schema from the database  (off-line mode) and the tenant database files from the Tenant folder.
    /// </summary>
    /// <param name="descriptor">The deletion arguments.</param>
    void DeleteRepositorySchema(DropDatabaseDescriptor descriptor);
    /// <summary>
    /// Updates the repository schema.
    /// </summary>
    void UpdateRepositorySchema();
    /// <summary>
    /// Updates the repository schema.
    /// </summary>
    /// <param name="user">The name of user having administer database rights.</param>
    /// <param name="password">The password of user having administer database rights.</param>
    void UpdateRepositorySchema(string user, string password);
    /// <summary>
    /// Applies the user management link.
    /// </summary>
    void ApplyUserManagementLink();
    /// <summary>
    /// Resets the user management link to the provider.
    /// </summary>
    /// <param name="providerId">The provider identifier.</param>
    /// <param name="userName">Name of the user.</param>
    /// <param name="password">The password.</param>
    void ResetUserManagementLink(ObjectId providerId, string userName, string password);
  }
}
