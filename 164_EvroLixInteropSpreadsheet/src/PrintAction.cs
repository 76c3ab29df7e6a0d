/*
 * Print choices numbered from 0, so default(PrintAction) is paNone.
 */
namespace EvroLix.InteropSpreadsheet
{
    public enum PrintAction
    {
        paNone,
        paPrint,
        paFilePrint,
    }
}
