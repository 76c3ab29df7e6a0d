/*
 * Builds a 400 by 200 JPEG, red with a blue 200 by 200 square in its middle, runs
 * GenerateThumbnails for the share image profile, and checks the 150 by 150 large thumbnail
 * written beside the picture.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace DraleDex.Migration.MediaManager.Tests
{
    public class MediaManagerTests
    {
        [Fact]
        public void GenerateThumbnailsScalesAndCentreCropsAPictureToEachProfileSize()
        {
            string dir = Path.Combine(Path.GetTempPath(), "media-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string picture = Path.Combine(dir, "a.jpg");
            using (Bitmap bitmap = new Bitmap(400, 200))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.Red);
                    g.FillRectangle(Brushes.Blue, 100, 0, 200, 200);
                }
                bitmap.Save(picture, ImageFormat.Jpeg);
            }

            Assert.True(MediaManager.GenerateThumbnails(picture, PROFILE_TYPE.SHARE_IMAGE.ToString()));

            // Scaling to height 150 gives 300 by 150. A centred 150-wide crop keeps scaled columns
            // 75 to 225, which are original columns 100 to 300, exactly the blue square.
            using (Bitmap thumbnail = new Bitmap(Path.Combine(dir, "thumbnail_large_a_150x150.jpg")))
            {
                // Pixels are sampled three in from each side edge, and blue above 200 is enough,
                // allowing for JPEG's lossy colours.
                Assert.Equal(new Size(150, 150), thumbnail.Size);
                // The centre of the picture (blue) fills the thumbnail edge to edge.
                Assert.True(thumbnail.GetPixel(3, 75).B > 200 && thumbnail.GetPixel(146, 75).B > 200);
            }
        }
    }
}
