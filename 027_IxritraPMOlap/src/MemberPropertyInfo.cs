/*
 * Describes one dimension member property: its name and type plus the source column name and
 * column type, all held as strings behind plain get/set properties.
 */
using System;

namespace Ixritra.PM.Olap
{
  /// <summary>
  /// Defines attributes of a dimension member property
  /// </summary>
  public class MemberPropertyInfo
  {
    /// <summary>
    /// Each field starts as String.Empty, so an unset property reads as empty, not null.
    /// </summary>
    private string _name = String.Empty;
    private string _type = String.Empty;
    private string _columnName = String.Empty;
    private string _columnType = String.Empty;

    public string Name
    {
      get
      {
        return _name;
      }
      set
      {
        _name = value;
      }
    }

    public string Type
    {
      get
      {
        return _type;
      }
      set
      {
        _type = value;
      }
    }

    public string ColumnName
    {
      get
      {
        return _columnName;
      }
      set
      {
        _columnName = value;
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
  }
}
