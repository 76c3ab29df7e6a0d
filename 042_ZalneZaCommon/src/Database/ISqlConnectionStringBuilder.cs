/*
 * Adds SQL Server catalog, encryption, reset and integrated security settings, plus output without
 * the initial catalog.
 */
namespace ZalneZa.Common.Database
{
  public interface ISqlConnectionStringBuilder : IConnectionStringBuilder
  {
    string InitialCatalog { get; set; }
    bool Encrypt { get; set; }
    bool ConnectionReset { get; set; }
    bool IntegratedSecurity { get; set; }

    string GetWithoutInitialCatalog();
  }
}
