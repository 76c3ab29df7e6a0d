/*
 * Holds one cube-definition level as three plain string properties (name, column name prefix and
 * custom rollup), with no validation.
 */
using System;

namespace Ixritra.PM.Olap
{
  public class CubeDefLevelData
  {

    /// <summary>
    /// Fields start as String.Empty, but the setters accept null.
    /// </summary>
    private String _name = String.Empty;
    private String _columnNamePrefix = String.Empty;
	private String _customRollup = String.Empty;

    public String Name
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

    public String ColumnNamePrefix
    {
      get
      {
        return _columnNamePrefix;
      }
      set
      {
        _columnNamePrefix = value;
      }
    }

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
