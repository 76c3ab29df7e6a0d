/*
 * Pairs a role user's name with its user type, both as plain get/set properties with no checks.
 */
using System;

namespace Ixritra.PM.Olap
{
  public class CubeDefRoleUserData
  {

	private String _name = String.Empty;

    /// <summary>
    /// Defaults to WindowsGroup, not WindowsUser.
    /// </summary>
    private RoleUserType _roleUserType = RoleUserType.WindowsGroup;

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

    public RoleUserType UserType
    {
      get
      {
        return _roleUserType;
      }
      set
      {
        _roleUserType = value;
      }
    }

  }
}
