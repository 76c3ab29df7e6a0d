/*
 * Oracle connection types; Default (0) is the zero value.
 */
namespace ZalneZa.Common.Database
{
  public enum OracleConnectionType
  {
    Default = 0,
    Dedicated,
    Shared
  }
}
