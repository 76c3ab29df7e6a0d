/*
 * Bit flags for value formatting; All is 1|2|4|8 = 15, and None (0) turns off every option.
 */
using System;

namespace ZalneZa.Common.Database
{
  [Flags]
  public enum FormattingOptions
  {
    None = 0,
    EncloseStringWithQuotes = 1,
    DateTimeAsExpression = 2,
    EnumsAsIntegers = 4,
    BoolAsChar = 8,
    All = EncloseStringWithQuotes | DateTimeAsExpression | EnumsAsIntegers | BoolAsChar,
  }
}
