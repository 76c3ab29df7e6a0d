/*
 * Flag set of book parts that can be edited, combinable with bitwise OR.
 */
using System;

namespace EvroLix.WSDataProvider.Books
{
  [Flags]
  public enum BookEditMode
  {
    Unknown = 0x0,
    Reports = 0x1,
    Parameters = 0x2,
    Layout = 0x4,
    /// <summary>
    /// Equals 0x7, so Original and every later bit stay outside All.
    /// </summary>
    All = Reports | Parameters | Layout,
    Original = 0x8,
    OriginalLayout = 0x10,
    OriginalSettings = 0x20,
    Script = 0x40,
    PageSetup = 0x80,
  }
}
