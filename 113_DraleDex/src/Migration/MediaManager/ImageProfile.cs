/*
 * Describes one thumbnail size. ResizeImage scales and crops to Width by Height, and MediaUtil
 * puts ThumbNailSuffix and the size into the output file name.
 */
namespace DraleDex.Migration.MediaManager
{
    public class ImageProfile
    {
        /// <summary>
        /// Values are stored as given, with no check on zero or negative sizes.
        /// </summary>
        public ImageProfile(int _width, int _height, bool _maintainAspectRatio, string _thumbNailSuffix)
        {
            Width = _width;
            Height = _height;
            MaintainAspectRatio = _maintainAspectRatio;
            ThumbNailSuffix = _thumbNailSuffix;
        }

        /// <summary>
        /// Width
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Height
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// MaintainAspectRatio
        /// </summary>
        public bool MaintainAspectRatio { get; set; }

        /// <summary>
        /// ThumbNailSuffix
        /// </summary>
        public string ThumbNailSuffix { get; set; }
    }
}
