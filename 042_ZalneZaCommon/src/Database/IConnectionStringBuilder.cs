/*
 * Provider-neutral contract for reading and editing a connection string. Initialize loads a
 * string, the typed properties edit its parts, and the Get methods render it in full, without the
 * password or without the provider. It also offers a Changed event, a connection test that can
 * throw, and a deep copy.
 */
using System;

namespace ZalneZa.Common.Database
{
  public interface IConnectionStringBuilder
  {
    event EventHandler Changed;

    bool TryConnection();
    bool TryConnection(bool throwException);

    ProviderType ProviderType { get; }

    string UserId { get; set; }
    int ConnectionLifetime { get; set; }
    int ConnectTimeout { get; set; }
    string DataSource { get; set; }
    bool Enlist { get; set; }
    int MaxPoolSize { get; set; }
    int MinPoolSize { get; set; }
    string Password { get; set; }
    bool PersistSecurityInfo { get; set; }
    bool Pooling { get; set; }
    string Provider { get; set; }

    void Initialize(string connectionString);
    IConnectionStringBuilder DeepCopy();
    string GetFull();
    string GetWithoutPassword();
    string GetWithoutProvider();
    void RemoveProperty(string propertyName, params string[] propertyNames);
  }
}
