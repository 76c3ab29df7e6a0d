/*
 * Bit flags: psNotes is implicitly 2, and psAll 31 is 1+2+4+8+16.
 */
namespace EvroLix.InteropSpreadsheet
{
    public enum PasteContent
    {
        psFormats = 1,
        psNotes,
        psValues = 4,
        psFormulas = 8,
        psCondFormats = 16,
        psAll = 31,
    }
}
