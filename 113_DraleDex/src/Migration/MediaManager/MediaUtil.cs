/*
 * Builds a thumbnail path in the original's folder, joined with a forward slash. For
 * 'C:\img\cat.jpg' and a 50x50 'small' profile, it returns 'C:\img/thumbnail_small_cat_50x50.jpg'.
 */
using System;
using System.IO;

namespace DraleDex.Migration.MediaManager
{
    public class MediaUtil
    {
        public static string GetThumbnailFileNameFromPath(string path, ImageProfile profile)
        {

            FileInfo fileinfo = new FileInfo(path);

            String thumbNailPath =
                Path.GetDirectoryName(path) + "/thumbnail_" +
                profile.ThumbNailSuffix + "_" +
                Path.GetFileNameWithoutExtension(path) + "_" +
                profile.Width + "x" + profile.Height +
                Path.GetExtension(path);

            return thumbNailPath;
        }
    }
}
