/*
 * Lists the kinds of item change: structure, measure or draw.
 */
namespace EvroLix.Forms
{
    internal enum ItemChangeType
    {
        Structure,
        Measure,
        Draw,
    }
}
