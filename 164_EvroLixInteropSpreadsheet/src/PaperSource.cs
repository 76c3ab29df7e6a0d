/*
 * Numbers paper sources; 1 to 11, 14 and 15 line up with PrintDefaultSource.
 */
namespace EvroLix.InteropSpreadsheet
{
    public enum PaperSource
    {
        psOnlyOne = 1,
        /// <summary>
        /// Shares 1 with psOnlyOne, so a 1 read back can't tell the two apart.
        /// </summary>
        psUpper = 1,
        psLower = 2,
        psMiddle = 3,
        psManual = 4,
        psEnvelope = 5,
        psEnvelopeManual = 6,
        psAutomatic = 7,
        psTractor = 8,
        psSmallFormat = 9,
        psLargeFormat = 10,
        psLargeCapacity = 11,
        psCassette = 14,
        psFormSource = 15,
        psUserDefined = 256,
    }
}
