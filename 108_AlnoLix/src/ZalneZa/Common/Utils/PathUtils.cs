/*
 * Checks and adjusts file-system paths and file names, and reads facts about directories and the
 * running process. The validators trim their input first and return false for null, empty or
 * whitespace. IsValidPath accepts anything that either the absolute or the relative check accepts.
 * CombinePath strips separators from the later segments before Path.Combine and returns a full
 * path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

using ZalneZa.Common.Extenders;

#pragma warning disable 1591

namespace ZalneZa.Common.Utils
{
	public static class PathUtils
	{
		public static bool IsValidRelativePath(string path)
		{
			path = path != null ? path.Trim() : null;
			if (String.IsNullOrEmpty(path))
			{
				return false;
			}

			// A colon is rejected, so a drive-qualified path such as C:\data never counts as
			// relative.
			if (path.Contains(Path.GetInvalidPathChars()) ||
				path.Contains(new[] { ':' }))
			{
				return false;
			}

			// Paths such as "a\..\b" and "..\x" are rejected here.
			if (path.Contains(@"..\"))
			{
				return false;
			}

			return true;
		}

		public static bool IsValidAbsolutePath(string path)
		{
			path = path != null ? path.Trim() : null;
			if (String.IsNullOrEmpty(path))
			{
				return false;
			}

			if (path.Contains(Path.GetInvalidPathChars()))
			{
				return false;
			}

			// "\temp" is rooted on Windows but has neither a drive nor a UNC prefix, so the check
			// below returns false for it.
			if (!Path.IsPathRooted(path))
			{
				return false;
			}

			// Specific for windows file system. (':' for drive letter, '\\' for unc.) Where '/' separates
			// (Mono on Unix), every rooted path is absolute.
			return path.Contains(":") || path.StartsWith(@"\\") || Path.DirectorySeparatorChar == '/';
		}

		/// <summary>
		/// A path that is either a valid absolute or a valid relative path.
		/// </summary>
		public static bool IsValidPath(string path)
		{
			return IsValidAbsolutePath(path) || IsValidRelativePath(path);
		}

		public static bool IsValidFileName(string fileName)
		{
			fileName = fileName != null ? fileName.Trim() : null;
			if (String.IsNullOrEmpty(fileName))
			{
				return false;
			}

			if (fileName.Contains(Path.GetInvalidFileNameChars()))
			{
				return false;
			}

			return true;
		}

		public static string MakeValidFileName(string fileName)
		{
			// Blank input gives null rather than an empty name.
			fileName = fileName != null ? fileName.Trim() : null;
			if (String.IsNullOrEmpty(fileName))
			{
				return null;
			}

			return fileName.Remove(Path.GetInvalidFileNameChars());
		}
        
		public static string ChangeExtension(string file, string newExtension)
		{
			string path = Path.GetDirectoryName(file);
			string newFileName = Path.GetFileNameWithoutExtension(file);
			// newExtension must not be null. "txt" and ".txt" both become ".txt", so "dir\a.log"
			// with "txt" gives "dir\a.txt".
			if (!newExtension.StartsWith("."))
			{
				newExtension = "." + newExtension;
			}

			// For a bare name such as "a.log", GetDirectoryName gives an empty string, so only the
			// new file name is returned.
			if (!path.IsNullOrEmptyAfterTrim())
			{
				return Path.Combine(path, newFileName + newExtension);
			}
			return newFileName + newExtension;
		}
		
		public static bool IsEmptyDirectory(string directory)
		{
			// Both enumerations throw when the directory does not exist, so a missing directory is
			// not reported as empty.
			return !Directory.EnumerateFiles(directory).Any() && !Directory.EnumerateDirectories(directory).Any();
		}
        
		public static string GetParentDirectory(string directory)
		{
			DirectoryInfo directoryTree = new DirectoryInfo(directory);
			// Parent is null for a root such as C:\, and the method then returns null.
			if(directoryTree.Parent != null)
			{
				return directoryTree.Parent.FullName;
			}
			return null;
		}
        
		/// <summary>
		/// Each later segment loses leading and trailing separators so Path.Combine does not treat
		/// it as rooted and drop the earlier ones. "C:\data\" plus "\sub\" gives
		/// "C:\data\sub".
		/// </summary>
		public static string CombinePath(string path, params string[] paths)
		{
            string[] AllString = new string[paths.Length + 1];
            AllString[0] = path;
            int i;
            for (i = 0; i < paths.Length; i++)
            {
                AllString[i+1] = TrimDirectorySeparator(paths[i]);
            }

			// GetFullPath resolves a relative result against the current directory and collapses
			// "." and ".." segments.
			string fullPath = Path.GetFullPath(Path.Combine(AllString));
			return fullPath;
		}
        
		private static string TrimDirectorySeparator(string path)
		{
		    // Trims only Path.DirectorySeparatorChar, so a segment wrapped in the alternate
		    // separator keeps it.
		    string pathClean = path.Trim(Path.DirectorySeparatorChar);
			return pathClean;
		}
        
		public static string ExecutableFullName
		{
			get
			{
				// Reads the file path of the current process's main module again on every access.
				string executablePath = Process.GetCurrentProcess().MainModule.FileName;
				return executablePath;
			}
		}
	}
}

#pragma warning restore 1591
