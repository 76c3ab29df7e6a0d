/*
 * Adds an integer ID to the inherited role data; ID holds -1 until a value is assigned.
 */
namespace Ixritra.PM.Olap
{
  /// <summary>
  /// Role data stored in the CubeDefMaster database
  /// </summary>
  public class ASCubeDefRoleData : CubeDefRoleData
  {
    /// <summary>
    /// Role Id
    /// </summary>
    public int ID
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _id = -1;
  }
}
