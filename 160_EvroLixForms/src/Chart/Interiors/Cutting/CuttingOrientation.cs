/*
 * Lists the cutting orientations; Automatic, the first, has value zero.
 */
namespace EvroLix.Forms.Chart.Interiors.Cutting
{
    public enum CuttingOrientation
    {
        Automatic,
        Horizonatl,
        Vertical
    }
}
