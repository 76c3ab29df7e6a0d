/*
 * Describes one SQL Server instance by server, instance, address, version and locality, and yields
 * a builder.
 */
using System;

namespace ZalneZa.Common.Database
{
  public interface ISqlServerDataSource
  {
    string ServerName { get; }
    string InstanceName { get; }
    string FullAddress { get; }
    Version Version { get; }
    bool IsLocal { get; }

    ISqlConnectionStringBuilder GetConnectionStringBuilder();
  }
}
