/*
 * String extensions for directory paths: one checks on disk whether a directory has no files and
 * no subdirectories, the other returns the parent's full path.
 */
using System.IO;
using System.Linq;

namespace EltaNor.Common.Extenders
{
    public static class DirectoryExtenders
    {
        public static bool IsEmptyDirectory(this string directory)
        {
            return !Directory.EnumerateFiles(directory).Any() &&
                !Directory.EnumerateDirectories(directory).Any();
        }

        public static string GetParentDirectory(this string directory)
        {
            var dirInfo = new DirectoryInfo(directory);
            // A root such as C:\ has no parent, so null is returned.
            if (dirInfo.Parent != null)
                return dirInfo.Parent.FullName;
            return null;

        }
    }
}
