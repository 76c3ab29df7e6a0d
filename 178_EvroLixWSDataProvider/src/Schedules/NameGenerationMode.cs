/*
 * How generated output names are formed; None is the zero default.
 */
using System;

namespace EvroLix.WSDataProvider.Schedules
{
  public enum NameGenerationMode
  {
    None,
    Date,
    Time,
    DateTime,
    ExportName,
  }
}
