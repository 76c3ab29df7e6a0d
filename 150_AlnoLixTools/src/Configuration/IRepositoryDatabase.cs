/*
 * Declares a repository database entry: name, description, vendor type, connection string, upgrade
 * flags, version strings and CheckServerVersion, which Database implements by throwing when
 * ServerVersion is below the vendor minimum.
 */
using System;
namespace AlnoLix.Tools.Configuration
{
  public interface IRepositoryDatabase
  {
    string Name { get; set; } // Name der Datenbank
    string Description { get; set; } // Beschreibung
    DatabaseProviderType Type { get; set; }
    string ConnectionString { get; set; }
    bool IsOutOfDate { get; set; }
    bool IsDBSchemaNewer { get; set; }
    bool IsOutOfDateAndBadLogin { get; set; }
    bool UpdateDB { get; set; }
    string OldDBVersion { get; set; }
    string OldDBShemaVersion { get; set; }
    string ServerVersion { get; set; }
    bool CheckServerVersion();
  }
}
