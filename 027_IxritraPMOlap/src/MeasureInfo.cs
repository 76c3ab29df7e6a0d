/*
 * Describes one cube measure: which fact table and writeback table columns feed it, the measure
 * member name, a column type string and how values aggregate. Every property is a plain get/set
 * over its field.
 */
using System;

namespace Ixritra.PM.Olap
{
  public class MeasureInfo
  {
    /// <summary>
    /// Left unset, this is AggregationType.None, the enum's first member.
    /// </summary>
    private AggregationType _aggregationType;

    private string _factTableColumnName = String.Empty;

    private string _writebackTableColumnName = String.Empty;

    private string _measureMemberName = String.Empty;

    /// <summary>
    /// A free-form string; nothing here ties it to the ColumnType enum.
    /// </summary>
    private string _columnType = String.Empty;

    public string FactTableColumnName
    {
      get
      {
        return _factTableColumnName;
      }
      set
      {
        _factTableColumnName = value;
      }
    }

    public string WritebackTableColumnName
    {
      get
      {
        return _writebackTableColumnName;
      }
      set
      {
        _writebackTableColumnName = value;
      }
    }

    public string MeasureMemberName
    {
      get
      {
        return _measureMemberName;
      }
      set
      {
        _measureMemberName = value;
      }
    }

    public string ColumnType
    {
      get
      {
        return _columnType;
      }
      set
      {
        _columnType = value;
      }
    }

    public AggregationType AggregationType
    {
      get
      {
        return _aggregationType;
      }
      set
      {
        _aggregationType = value;
      }
    }
  }
}
