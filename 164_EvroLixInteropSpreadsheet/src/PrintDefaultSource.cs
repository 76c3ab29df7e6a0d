/*
 * Bin numbers 1 to 11 run implicitly from dmBinONLYONE, then 14 and 15, matching PaperSource.
 */
namespace EvroLix.InteropSpreadsheet
{
    public enum PrintDefaultSource
    {
        dmBinONLYONE = 1,
        dmBinLOWER,
        dmBinMIDDLE,
        dmBinMANUAL,
        dmBinENVELOPE,
        dmBinENVMANUAL,
        dmBinAUTO,
        dmBinTRACTOR,
        dmBinSMALLFMT,
        dmBinLARGEFMT,
        dmBinLARGECAPACITY,
        dmBinCASSETTE = 14,
        dmBinFORMSOURCE,
    }
}
