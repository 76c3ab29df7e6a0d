/*
 * Logical operator joining query conditions: And is 0, Or is 1.
 */
namespace ZalneZa.Common.Database
{
  public enum QueryOperator
  {
    And = 0,
    Or
  }
}
