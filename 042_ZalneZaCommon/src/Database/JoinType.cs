/*
 * Join kinds for queries, numbered 0 (Left) to 7 (FullOuter).
 */
namespace ZalneZa.Common.Database
{
  public enum JoinType
  {
    Left,
    Right,
    Inner,
    Natural,
    Cross,
    LeftOuter,
    RightOuter,
    FullOuter
  }
}
