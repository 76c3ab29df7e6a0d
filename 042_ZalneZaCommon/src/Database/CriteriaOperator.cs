/*
 * Comparison operators for criteria, numbered 0 (Equal) to 7 (NotLike).
 */
namespace ZalneZa.Common.Database
{
  public enum CriteriaOperator
  {
    Equal = 0,
    NotEqual,
    LesserThan,
    LesserThanOrEqual,
    BiggerThan,
    BiggerThanOrEqual,
    Like,
    NotLike
  }
}
