using System.Collections.Generic;
using ZalneZa.Common;

namespace ZalneZa.Repository.Common.Replication
{
  /// <summary>
  /// Represents the replication xml stream file.
  /// </summary>
  public interface IReplicationDescriptor
  {
    /// <summary>
    /// Gets the repository unique id.
    /// </summary>
    ObjectId RepositoryId { get; }
    /// <summary>
    /// Gets the objects.
    /// </summary>
    List<ReplicationObjectInfo> Objects { get; }
    /// <summary>
    /// Gets the application version.
    /// </summary>
    System.Version ApplicationVersion { get; }
    /// <summary>
    /// Gets the database schema version.
    /// </summary>
    DatabaseVersion DatabaseSchemaVersion { get; }
    /// <summary>
    /// Gets the type of the content.
    /// </summary>
    /// <value>The type of the content.</value>
    ReplicationArea ContentType { get; }
    /// <summary>
    /// Gets the comment.
    /// </summary>
    string Comment { get; }
    /// <summary>
    /// Gets the audit setting: none/normal/detailed.
    /// </summary>
    bool AuditSetting { get; }
    /// <summary>
    /// Gets the database command timeout.
    /// </summary>
    int CommandTimeout { get; }
    /// <summary>
    /// Gets the version.
    /// </summary>
    int Version { get; }
    /// <summary>
    /// Gets a value indicating whether this <see cref="IReplicationDescriptor"/> has SSO linking.
    /// </summary>
    bool HasSsoLink { get; }
  }
}
