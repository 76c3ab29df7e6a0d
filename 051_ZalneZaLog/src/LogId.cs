/*
 * Declares integer identifiers for filter errors, extending the shared LogId base; the five codes
 * run consecutively from 100 to 104.
 */
namespace ZalneZa.Log
{
  internal sealed class LogId : ZalneZa.Common.LogId
  {
    // Filter errors: 100-199
    public static readonly int FilterReadOnly = 100;
    public static readonly int FilterAlreadyExist = 101;
    public static readonly int FilterTooManyEntries = 102;
    public static readonly int FilterTooComplex = 103;
    public static readonly int FilterWrongDefinition = 104;
  }
}
