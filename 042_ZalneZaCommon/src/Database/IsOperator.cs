/*
 * Null-test operators for criteria: IsNull is 0, IsNotNull is 1.
 */
namespace ZalneZa.Common.Database
{
  public enum IsOperator
  {
    IsNull = 0,
    IsNotNull
  }
}
