/*
 * Validates and cleans user-supplied paths and file names. Every input is trimmed first, so
 * surrounding whitespace never counts, and null or blank input is rejected with false, or with
 * null from MakeValidFileName.
 */
using System;
using System.IO;
using EltaNor.Common.Extenders;
using ZalneZa.Common.Extenders;


namespace EltaNor.Common
{
    public static class  FilePathHelper
    {
        public static bool IsValidRelativePath(string path)
        {
            path = path == null ? null : path.Trim();
            if (String.IsNullOrEmpty(path))
                return false;
            // The colon check keeps a drive prefix such as "C:" out of a relative path.
            if (path.Contains(Path.GetInvalidPathChars()) ||
                path.Contains(new[] { ':' }))
                return false;
		    // This is a plain substring match on a backslash parent step, so "a\..\b" is rejected.
		    if (path.Contains(@"..\"))
                return false;
				
            return true;
           
        }

        public static bool IsValidAbsolutePath(string path)
        {
            path = path == null ? null : path.Trim();
            if (String.IsNullOrEmpty(path))
                return false;
            if (path.Contains(Path.GetInvalidPathChars()))
                return false;

			if (!Path.IsPathRooted(path))
                return false;
				
            // IsPathRooted also accepts "\dir", so a drive colon or a UNC "\\" prefix is also
            // required: "C:\x" and "\\srv\share" pass, but "\x" fails.
            return (path.Contains(":") || path.StartsWith(@"\\"));
           
        }

        public static bool IsValidFileName(string fileName)
        {
            fileName = fileName == null ? null : fileName.Trim();
            if (String.IsNullOrEmpty(fileName))
                return false;
            if (fileName.Contains(Path.GetInvalidFileNameChars()))
                return false;
            return true;

        }

        public static string MakeValidFileName(string fileName)
        {
            fileName = fileName == null ? null : fileName.Trim();
            if (String.IsNullOrEmpty(fileName))
                return null;
           return fileName.Remove(Path.GetInvalidFileNameChars());
        }

    }

}
