/*
 * Duplex modes 1 to 3; default(PrintDuplex) is 0, which has no name.
 */
namespace EvroLix.InteropSpreadsheet
{
    public enum PrintDuplex
    {
        dmSimplex = 1,
        dmVertical,
        dmHorizontal,
    }
}
