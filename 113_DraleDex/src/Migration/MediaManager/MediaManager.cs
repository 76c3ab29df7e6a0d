/*
 * Builds image thumbnails from named size profiles. A static constructor fills ProfileList once
 * per process: user and group profile pictures share one list of three square sizes, and share
 * images have a single 150x150 size. GenerateThumbnails looks up a list by name and calls
 * ResizeImage for each entry. ResizeImage scales, centre-crops and saves one file per size beside
 * the original, named by MediaUtil. isImageFile is a separate check that a file loads as an image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DraleDex.Migration.MediaManager
{
    public class MediaManager
    {
        /// <summary>
        /// Keys are PROFILE_TYPE member names produced by ToString(), and callers must pass the
        /// same strings to GenerateThumbnails.
        /// </summary>
        public static Dictionary<String, List<ImageProfile>> ProfileList;
        
        static MediaManager()
        {
            ProfileList = new Dictionary<string, List<ImageProfile>>();
            List<ImageProfile> userProfilePictureProfileList = new List<ImageProfile>();
            userProfilePictureProfileList.Add(new ImageProfile(200, 200, true, "large"));
            userProfilePictureProfileList.Add(new ImageProfile(50, 50, true, "small"));
            userProfilePictureProfileList.Add(new ImageProfile(25, 25, true, "mini"));

            ProfileList.Add(PROFILE_TYPE.USER_PROFILE_PICTURE.ToString(), userProfilePictureProfileList);

            // Group pictures reuse the same list object as user pictures, so a change to one list
            // changes both.
            ProfileList.Add(PROFILE_TYPE.GROUP_PROFILE_PICTURE.ToString(), userProfilePictureProfileList);

            List<ImageProfile> shareImageProfileList = new List<ImageProfile>();
            shareImageProfileList.Add(new ImageProfile(150, 150, true, "large"));

            ProfileList.Add(PROFILE_TYPE.SHARE_IMAGE.ToString(), shareImageProfileList);
        }

        /// <summary>
        /// Any load failure, such as a missing file or an unsupported format, returns false instead
        /// of throwing.
        /// </summary>
        public static bool isImageFile(string path)
        {
            bool isValid = true;

            try
            {
                Image image = Image.FromFile(path);

                if (image.RawFormat == null)
                {
                    isValid = false;
                }
            }            
            catch (Exception ex)
            {
                isValid = false;
            }

            return isValid;
        }

        public static bool GenerateThumbnails(string path, string profileName)
        {
            // An unknown profile name throws KeyNotFoundException from the indexer; the null check
            // only guards a key that maps to null.
            List<ImageProfile> profileList = ProfileList[profileName];

            if (profileList != null)
            {
                foreach (ImageProfile profile in profileList)
                {
                    ResizeImage(path, profile);
                }
            }

            // Returns true whenever the lookup succeeds, since ResizeImage swallows its own
            // failures for each size.
            return true;
        }

        /// <summary>
        /// Scales the shorter side to the profile size and centre-crops the longer side. For
        /// example, 400x200 against 150x150 scales to 300x150, then x = 75 and the crop is 150
        /// wide. Any error is swallowed, and the method always returns true.
        /// </summary>
        public static bool ResizeImage(string OriginalFile, ImageProfile profile)
        {
            try
            {
                System.Drawing.Image image = System.Drawing.Image.FromFile(OriginalFile);
                String outputPath = MediaUtil.GetThumbnailFileNameFromPath(OriginalFile, profile);

                image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                image.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);

                int newWidth = profile.Width;
                int newHeight = profile.Height;

                // For a portrait 200x400 source against 50x50, the else branch sets width 50 and
                // height 50*400/200 = 100, with integer division dropping fractions. A square
                // source skips both branches and uses the profile size directly.
                if (image.Width > image.Height)
                {
                    newHeight = profile.Height;
                    newWidth = (image.Width * newHeight) / image.Height;
                }
                else if (image.Height > image.Width)
                {
                    newWidth = profile.Width;
                    newHeight = (newWidth * image.Height) / image.Width;
                }

                Image thumbnailImage = image.GetThumbnailImage(newWidth, newHeight, null, IntPtr.Zero);
                Bitmap test = new Bitmap(thumbnailImage);
                int x = 0;
                int y = 0;

                if (newWidth > profile.Width)
                {
                    // Half the overflow on each side centres the crop; with height 100 against 50,
                    // y = 25.
                    x = (newWidth - profile.Width) / 2;
                }

                if (newHeight > profile.Height)
                {
                    y = (newHeight - profile.Height) / 2;
                }

                int resizeWidth = newWidth - x;
                int resizeHeight = newHeight - y;

                // Each side is the smaller of what remains after the offset and the profile size,
                // so the crop stays inside the scaled image.
                Rectangle cropArea = new Rectangle(x, y, (resizeWidth < profile.Width) ? resizeWidth : profile.Width, (resizeHeight < profile.Height) ? resizeHeight : profile.Height);

                Image imgresult = test.Clone(cropArea, test.PixelFormat);
                image.Dispose();
                imgresult.Save(outputPath);            
            }
            catch (Exception ex)
            {
            }

            return true;
        }
    }
}
