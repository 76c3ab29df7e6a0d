/*
 * Names sixteen rich-text colors with consecutive values 0 through 15.
 */
namespace QuateTo.Controls
{
    /// <summary>
    /// Colors available for rich text.
    /// </summary>
    public enum RtfColor
    {
        /// <summary>
        /// Black is 0, so an unset field of this type reads as Black.
        /// </summary>
        Black = 0,
        Maroon = 1,
        Green = 2,
        Olive = 3,
        Navy = 4,
        Purple = 5,
        Teal = 6,
        Gray = 7,
        Silver = 8,
        Red = 9,
        Lime = 10,
        Yellow = 11,
        Blue = 12,
        Fuchsia = 13,
        Aqua = 14,
        White = 15,
    }
}
