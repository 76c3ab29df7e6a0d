/*
 * Bit flags that select which result parts to export; the values combine with bitwise OR.
 */
using System;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
  [Flags]
  internal enum ExportedItems
  {
    None = 0,
    CellAndFormats = 1,
    Objects = 2,
    ReportDescriptor = 4,
    CalculatedReportDescriptor = 8,
    PrintDescriptor = 16,
    Headers = 32,
    /// <summary>
    /// Equals 1+2+4+8+16+32, so it sets every flag above.
    /// </summary>
    All = 63
  }
}
