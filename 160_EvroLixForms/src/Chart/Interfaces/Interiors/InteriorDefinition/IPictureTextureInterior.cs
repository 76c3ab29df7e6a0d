/*
 * Declares an image fill held as bytes with a path, plus a read-only Image, a transparency, and
 * one of five ways to position the picture.
 */
using System.Drawing;

namespace EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition
{
    public enum ImagePositionType
    {
        Keep,
        StretchTo,
        Tile,
        Best,
        CropTo
    }

    public interface IPictureTextureInterior : IInteriorDefinition
    {
        byte[] ImageBytes { get; set; }
        Image Image { get; }
        ImagePositionType ImagePositionType { get; set; }
        string Path { get; set; }
        float Transparency { get; set; }
    }
}
