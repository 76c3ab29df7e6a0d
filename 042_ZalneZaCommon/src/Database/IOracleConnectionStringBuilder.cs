/*
 * Extends the connection string builder with Oracle pool increments, DBA privilege and a net
 * service description.
 */
namespace ZalneZa.Common.Database
{
  public interface IOracleConnectionStringBuilder: IConnectionStringBuilder
  {
    int DecrPoolSize { get; set; }
    int IncrPoolSize { get; set; }

    OracleDbaPrivilege DbaPrivilege { get; set; }

    bool AdvanceDataSource { get; }

    OracleNetServiceDescription GetOracleNetServiceDescription();
  }
}
