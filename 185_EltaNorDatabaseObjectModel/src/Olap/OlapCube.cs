/*
 * Defines whether a cube is writable (enable, disable or unknown), which
 * IOlapDatabase.IsCubeWritableState returns, and lists the cube kinds.
 */
namespace EltaNor.DatabaseObjectModel.Olap
{
    public enum CubeWritableState
    {
        Enable, Disable, Unknown
    }

    /// <summary>
    /// Cube type.
    /// </summary>
    public enum CubeType
    {
        Unknown,
        Virtual,
        Data,
        AleaCubeAccess,
        AleaDimensionAccess,
        AleaMultiDimensionAccess,
        AleaSystem
    }

}
