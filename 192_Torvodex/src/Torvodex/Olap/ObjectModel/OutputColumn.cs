/*
 * Adapts a reporting data provider's output column to the export service's IOutputColumn. The
 * unique name, display name and description are read from the wrapped column each time, and its
 * data type is translated through ESEnumConverter.
 */
using System;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.CommonObjectModel;
using EltaNor.OlapObjectModel;

namespace Torvodex.Olap.ObjectModel
{
  // ********************************************************************
  // OutputColumn - extension model of output column

  internal class OutputColumn : IOutputColumn, INamedObject
  {
    private ExportService parent;
    private global::Dorveren.Reporting.DataProvider.IOutputColumn column;

    public OutputColumn(ExportService _parent, global::Dorveren.Reporting.DataProvider.IOutputColumn _column)
    {
      parent = _parent;
      column = _column;
    }

    public string UniqueName { get { return column.UniqueName; } }
    public string DisplayName { get { return column.DisplayName; } }
    public string Description { get { return column.Description; } }

    /// <summary>
    /// The conversion runs on every read; no converted value is cached.
    /// </summary>
    public ExportServiceDataType Type { get { return ESEnumConverter.ConvertDataType(column.Type); } }
  }
}
