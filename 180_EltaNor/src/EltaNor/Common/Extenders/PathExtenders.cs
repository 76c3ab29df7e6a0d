/*
 * Swaps a path's extension by appending newExtension as given, so the new extension must include
 * its own dot.
 */
using System;
using System.IO;

namespace EltaNor.Common.Extenders
{
    public static class PathExtenders
    {
        public static string ChangeExtension(this string path, string newExtension)
        {
            string folder = Path.GetDirectoryName(path);
            if (string.IsNullOrEmpty(folder))
            {
                // With no folder part, everything from the last dot onward is cut: "report.xml"
                // with ".pdf" gives "report.pdf", and "readme" gives "readme.pdf".
                int dot = path.LastIndexOf('.');
                return String.Format("{0}{1}", dot < 0 ? path : path.Substring(0, dot), newExtension);
            }

            string fileName = Path.GetFileNameWithoutExtension(path);

            return Path.Combine(folder, fileName + newExtension);
        }
    }
}
