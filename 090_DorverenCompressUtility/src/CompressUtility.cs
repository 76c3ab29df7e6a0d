using System;
using System.IO;
using SharpCompress.Archives;

namespace Dorveren.Compress.Utility
{
    public class CompressUtility
    {
        /// <summary>
        /// Returns true only when every file entry is extracted; any failure is rethrown to the
        /// caller.
        /// </summary>
        public static bool ExtractFiles(string compressedFile, string toDir)
        {
            bool result = false;
            try
            {
                // An empty or null target folder resolves to the current directory.
                string baseDir = Path.GetFullPath(string.IsNullOrEmpty(toDir) ? "." : toDir);
                // A trailing separator is needed so the prefix check below compares whole folder
                // names.
                if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseDir += Path.DirectorySeparatorChar;
                }
                var archive = ArchiveFactory.Open(compressedFile);
                foreach (var entry in archive.Entries)
                {
                    if (!entry.IsDirectory)
                    {
                        Console.WriteLine(entry.Key);
                        string targetPath = Path.GetFullPath(Path.Combine(baseDir, entry.Key));
                        // Reject entries whose resolved path escapes the target folder, such as
                        // "..\x.dll"; the trailing separator added above keeps a sibling like
                        // "C:\ws2" from matching "C:\ws".
                        if (!targetPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                        {
                            throw new InvalidOperationException("Archive entry lies outside the target folder: " + entry.Key);
                        }
                        // The entry is written relative to toDir with its inner path kept,
                        // replacing any existing file.
                        entry.WriteToDirectory(toDir, new SharpCompress.Common.ExtractionOptions { ExtractFullPath = true, Overwrite = true });
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }
    }
}
