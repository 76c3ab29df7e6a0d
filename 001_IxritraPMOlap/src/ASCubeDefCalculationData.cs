/*
 * Adds a cube id to the inherited calculation data; CubeId holds -1 until a value is assigned.
 */
namespace Ixritra.PM.Olap
{
  /// <summary>
  /// Calculation data stored in the CubeDefMaster database
  /// </summary>
  internal class ASCubeDefCalculationData : CubeDefCalculationData
  {
    /// <summary>
    /// Cube Id
    /// </summary>
    public int CubeId
    {
      get { return _cubeId; }
      set { _cubeId = value; }
    }
    private int _cubeId = -1;
  }
}
