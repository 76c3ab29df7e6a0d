using System;
using System.IO;

namespace ZalneZa.Repository.Common.Replication
{
  /// <summary>
  /// Represents a reader and writer for replicated objects.
  /// </summary>
  public interface IReplicationDataReader : IDisposable
  {
    /// <summary>
    /// Gets or sets a value indicating whether this instance is stream owner.
    /// </summary>
    /// <value><see langword="true" /> if stream owner; otherwise, <see langword="false" />.</value>
    bool IsStreamOwner { get; set; }
    /// <summary>
    /// Gets the information.
    /// </summary>
    IReplicationDescriptor Information { get; }
    /// <summary>
    /// Gets the replication data.
    /// </summary>
    /// <returns>>The replication data stream.</returns>
    Stream GetReplicationData();
    /// <summary>
    /// Gets the audit data.
    /// </summary>
    /// <returns>>The replication audit data stream.</returns>
    Stream GetAuditData();
  }
}
