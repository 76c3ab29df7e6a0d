/*
 * Log target flags that combine with |, e.g. Console|DebugOutput = 6.
 */
using System;

namespace ZalneZa.Common.Services
{
  [Flags]
  public enum LogMode
  {
    None = 0,
    Service = 1,
    Console = 2,
    DebugOutput = 4
  }
}
