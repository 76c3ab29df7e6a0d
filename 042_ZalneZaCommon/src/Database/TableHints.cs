/*
 * Table hints; TableLock is 0 and therefore the default value.
 */
namespace ZalneZa.Common.Database
{
  public enum TableHints
  {
    TableLock = 0,
    HoldLock,
    NoLock
  }
}
