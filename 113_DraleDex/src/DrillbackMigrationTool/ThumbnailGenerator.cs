/*
 * Walks a tenant's user content folder and asks MediaManager to make thumbnails for every profile
 * picture found. The public method checks that the folder exists, runs the private walk once for
 * user profiles and once for group profiles, and logs the total. The walk visits each profile's
 * photo folder and skips thumbnail_ files and non-image files.
 */
using System.IO;
using DraleDex.DrillbackMigrationTool.Models;
using DraleDex.Migration.MediaManager;

namespace DraleDex.DrillbackMigrationTool
{
    /// <summary>
    /// Makes the profile thumbnails of a tenant's user and group pictures, which stand under
    /// UserContentFolderPath in User\profile\&lt;id&gt;\photo and Group\profile\&lt;id&gt;\photo.
    /// </summary>
    public class ThumbnailGenerator
    {
        public void GenerateThumbnails(TenantInfo tenantInfo)
        {
            Utilities.LogTextAndConsoleHeading("Generate thumbnails:");
            // A missing or empty path is logged and the method returns, so a tenant without user
            // content is not treated as an error.
            if (string.IsNullOrEmpty(tenantInfo.UserContentFolderPath) || !Directory.Exists(tenantInfo.UserContentFolderPath))
            {
                Utilities.LogTextAndConsole("No user content folder for TENANTID=" + tenantInfo.TenantID);
                return;
            }

            int count = GenerateThumbnails(Path.Combine(tenantInfo.UserContentFolderPath, "User", "profile"), PROFILE_TYPE.USER_PROFILE_PICTURE)
                      + GenerateThumbnails(Path.Combine(tenantInfo.UserContentFolderPath, "Group", "profile"), PROFILE_TYPE.GROUP_PROFILE_PICTURE);
            Utilities.LogTextAndConsole("Thumbnails generated for " + count + " pictures");
        }

        private int GenerateThumbnails(string profileFolder, PROFILE_TYPE profileType)
        {
            int count = 0;
            // A missing User or Group profile tree counts as zero pictures.
            if (!Directory.Exists(profileFolder))
            {
                return count;
            }

            // Only the direct subfolders of the profile folder, and the files directly inside
            // their photo folder, are visited. Profiles without a photo folder are skipped.
            foreach (string photoFolder in Directory.GetDirectories(profileFolder))
            {
                string photos = Path.Combine(photoFolder, "photo");
                if (!Directory.Exists(photos))
                {
                    continue;
                }

                foreach (string file in Directory.GetFiles(photos))
                {
                    // Files whose names start with thumbnail_, and files MediaManager does not
                    // report as images, are left out of both the work and the count.
                    if (Path.GetFileName(file).StartsWith("thumbnail_") || !MediaManager.isImageFile(file))
                    {
                        continue;
                    }

                    Utilities.LogText(file);
                    MediaManager.GenerateThumbnails(file, profileType.ToString());
                    // The count is the number of pictures handed to MediaManager. For example, two
                    // profiles that each hold one photo and one thumbnail_ file give 2.
                    count++;
                }
            }
            return count;
        }
    }
}
