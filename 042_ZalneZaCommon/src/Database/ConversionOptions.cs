/*
 * Bit flags that choose how values are converted; members combine with |, so All is 1|2|4|8|16 =
 * 31.
 */
using System;

namespace ZalneZa.Common.Database
{
  [Flags]
  public enum ConversionOptions
  {
    None = 0,
    DorverenTypesAsString = 1,
    ObjectIdAsQuid = 2,
    NullToDbNull = 4,
    BoolAsChar = 8,
    EnumsAsIntegers = 16,
    All = DorverenTypesAsString | ObjectIdAsQuid | NullToDbNull | BoolAsChar | EnumsAsIntegers,
  }
}
