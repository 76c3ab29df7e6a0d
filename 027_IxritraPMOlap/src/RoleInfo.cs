using System;

namespace Ixritra.PM.Olap
{
  /// <summary>
  /// Describes attributes pertaining to an OLAP role
  /// </summary>
  public class RoleInfo
  {
    /// <summary>
    /// No defaults are set, so every field is null until it is assigned.
    /// </summary>
    private String _name;
    private String _description;
    private String _userList;

    /// <summary>
    /// Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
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

    /// <summary>
    /// Gets or sets the description.
    /// </summary>
    /// <value>The description.</value>
    public String Description
    {
      get
      {
        return _description;
      }
      set
      {
        _description = value;
      }
    }

    /// <summary>
    /// Get or set the user list, a comma-separated string of names
    /// </summary>
    /// <value>The user list.</value>
    public String UserList
    {
      get
      {
        return _userList;
      }
      set
      {
        _userList = value;
      }
    }
  }
}
