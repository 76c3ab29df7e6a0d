/*
 * Names fourteen underline styles with consecutive values 0 through 13.
 */
namespace QuateTo.Controls
{
    /// <summary>
    /// Underline styles available for rich text.
    /// </summary>
    public enum UnderlineStyle
    {
        /// <summary>
        /// None is 0, so an unset field of this type means no underline.
        /// </summary>
        None = 0,
        Normal = 1,
        Word = 2,
        Double = 3,
        Dotted = 4,
        Dash = 5,
        DashDot = 6,
        DashDotDot = 7,
        Wave = 8,
        Thick = 9,
        HairLine = 10,
        DoubleWave = 11,
        HeavyWave = 12,
        LongDash = 13,
    }
}
