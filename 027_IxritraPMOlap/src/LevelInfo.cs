using System;

namespace Ixritra.PM.Olap
{
  /// <summary>
  /// Defines attributes of a dimension level
  /// </summary>
  public class LevelInfo
  {
    /// <summary>
    /// Strings start empty, so a level without a rollup has an empty CustomRollup rather than null.
    /// </summary>
    private string _columnName = String.Empty;
    private string _name = String.Empty;
	private String _customRollup = String.Empty;

    /// <summary>
    /// Gets or sets the name of the Relational server database column to build the cube level from. 
    /// For example, DIM_MACHINE_ID_0.
    /// </summary>
    /// <value>The name of the column.</value>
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

    /// <summary>
    /// Gets or sets the name of the dimension level. For example, Uniquename.
    /// </summary>
    /// <value>The name.</value>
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

	/// <summary>
	/// Custom rollup text for the level; it is empty when none is set.
	/// </summary>
	public String CustomRollup
	{
	  get
	  {
		return _customRollup;
	  }
	  set
	  {
		_customRollup = value;
	  }
	}
  }
}
