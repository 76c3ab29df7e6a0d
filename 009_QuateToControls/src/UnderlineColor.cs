/*
 * Names underline colors in steps of 16, from 0 up to 240, so Red is 5 × 16 = 80.
 */
namespace QuateTo.Controls
{
    /// <summary>
    /// Colors available for underlined rich text.
    /// </summary>
    public enum UnderlineColor
    {
        Black = 0,
        /// <summary>
        /// None shares 0 with Black, so the two can't be told apart, and 0 may print as either
        /// name.
        /// </summary>
        None = 0,
        Blue = 16,
        Cyan = 32,
        LimeGreen = 48,
        Magenta = 64,
        Red = 80,
        Yellow = 96,
        White = 112,
        DarkBlue = 128,
        DarkCyan = 144,
        Green = 160,
        DarkMagenta = 176,
        Brown = 192,
        OliveGreen = 208,
        DarkGray = 224,
        Gray = 240,
    }
}
