/*
 * Horizontal text alignment, with Left as zero and so the default.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    public enum TextHAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2
    }
}
