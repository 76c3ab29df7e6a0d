/*
 * Stores cached objects as files under a root directory, each paired with a timestamp file
 * recording its last creation or read. GetPath turns the current Context into a path of MD5-hashed
 * segments, so every name becomes a fixed-length hex directory or file name whatever characters it
 * holds. InternalCreateObject and InternalRetreiveObject open the object file for writing or
 * reading, refresh its timestamp and hand the open stream to the caller. RemoveUnusedObjects scans
 * all timestamp files, lets a predicate choose stale ones by access time, deletes each chosen pair
 * and prunes directories left empty, moving up toward the root.
 */
namespace EltaNor.OlapObjectModel.ClientCache
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using EltaNor.Common;
    using EltaNor.Common.Extenders;

    /// <summary>
    /// Represents a cache that uses the file system.
    /// </summary>
    public class FileSystemCache : Cache
    {
        #region Constants

        private const string TimestampExtension = ".ts";
        private const string ObjectExtension = ".obj";

        #endregion

        #region Private Variables

        /// <summary>
        /// Base directory for every cache path; set once in the constructor, and the point where
        /// directory pruning stops.
        /// </summary>
        private readonly string _rootDirectory;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes the instance of the <see cref="FileSystemCache"/> class.
        /// </summary>
        /// <param name="log">The log.</param>
        /// <param name="olapSubSystemCallback">The olap sub system callback.</param>
        /// <param name="rootDirectory">The root directory.</param>
        public FileSystemCache(IApplicationLog log, Torvodex.Olap.ObjectModel.IOlapSubSystemCallback olapSubSystemCallback, string rootDirectory)
            : base(log, olapSubSystemCallback)
        {
            _rootDirectory = rootDirectory;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the object path from the current Context, hashing each name: a hierarchy context
        /// gives root/MD5(Alias)/MD5(Cube)/MD5(UserName)/MD5(Dimension)/MD5(Hierarchy).obj, a plain
        /// dimension context gives root/MD5(Alias)/MD5(UserName)/MD5(Dimension).obj, so each user
        /// name gets its own directory.
        /// </summary>
        private string GetPath()
        {
            string userMD5 = FixPathMD5(this.Context.UserName);
            // The hierarchy check must come first: CachedHierarchyContext derives from
            // CachedDimensionContext, so the dimension branch would also match it and drop the
            // cube and hierarchy from the path.
            if (this.Context is CachedHierarchyContext)
            {
                var context = (CachedHierarchyContext)this.Context;

                string cachePath = Path.Combine(
                        FixPathMD5(context.Alias),
                        FixPathMD5(context.Cube),
                        userMD5,
                        FixPathMD5(context.Dimension));

                string objectName = string.Format("{0}{1}", FixPathMD5(context.Hierarchy), FileSystemCache.ObjectExtension);

                return Path.Combine(_rootDirectory, cachePath, objectName);
            }
            else if (this.Context is CachedDimensionContext)
            {
                var context = (CachedDimensionContext)this.Context;
                string cachePath = Path.Combine(
                        FixPathMD5(context.Alias),
                        userMD5);

                string objectName = string.Format("{0}{1}", FixPathMD5(context.Dimension), FileSystemCache.ObjectExtension);

                return Path.Combine(_rootDirectory, cachePath, objectName);
            }

            // Any other context type has no path layout; create and retrieve call this outside
            // their try blocks, so they fail with this exception rather than returning false.
            throw new InvalidOperationException();
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Opens a new, empty object file for writing and returns it in stream; returns false with
        /// stream null when the directory or the file cannot be created.
        /// </summary>
        protected override bool InternalCreateObject(out Stream stream)
        {
            stream = null;
            var path = GetPath();
            Log.Debug(LogId.Cache, "Creating/Updating cache object: {0}", path);

            string dirNameString = Path.GetDirectoryName(path);
            // A path with no directory part cannot be prepared, so creation is abandoned.
            if (string.IsNullOrEmpty(dirNameString))
                return false;

            if (Directory.Exists(dirNameString) == false)
            {
                try
                {
                    Directory.CreateDirectory(dirNameString);
                }
                catch (Exception ex)
                {
                    // CreateDirectory can fail because another caller created the same directory
                    // in the meantime; only a directory that is still missing counts as a failure.
                    if (Directory.Exists(dirNameString) == false)
                    {
                        Log.Warning(LogId.Cache, "Directory could not be created: {0}", ex.Message);
                        return false;
                    }
                }
            }

            try
            {
                // FileMode.Create truncates an existing object, and FileShare.None keeps other
                // readers and writers out until the caller disposes the stream.
                stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None);

                // The timestamp is written when the object is opened, not when writing finishes.
                this.UpdateTimeStamp(path);
            }
            catch (Exception ex)
            {
                Log.Warning(LogId.Cache, "Cache object could not be created: {0}", ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the object file for shared reading and retries on I/O errors such as a writer
        /// still holding it; returns false as soon as the file is found missing or a non-I/O error
        /// occurs.
        /// </summary>
        protected override bool InternalRetreiveObject(out Stream stream)
        {
            stream = null;
            var path = GetPath();
            Log.Debug(LogId.Cache, "Retrieving cache object: {0}", path);

            try
            {
                // At most 10 attempts with a 100 ms pause after each failed one, so a locked file
                // is waited on for about one second before the method returns false.
                for (int i = 0; i < 10 && null == stream; ++i)
                {
                    try
                    {
                        stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);

                        // Reads refresh the timestamp too, so RemoveUnusedObjects judges by last
                        // access rather than by creation time.
                        this.UpdateTimeStamp(path);
                    }
                    catch (IOException ex)
                    {
                        // An I/O error on a file that does not exist ends the retries at once;
                        // only a file that exists but cannot be opened is retried.
                        if (File.Exists(path) == false)
                        {
                            Log.Debug(LogId.Cache, "Cache object does not exist.", path); 
                            return false;
                        }

                        Log.Warning(LogId.Cache, "Error occured, will perform another attempt: {0}", ex.Message);
                        Thread.Sleep(100);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(LogId.Cache, "Error occured: {0}", ex.Message);
                        return false;
                    }
                }
            }
            catch (PathTooLongException)
            {
                Log.Warning(LogId.Cache, "Path is too long.");
                return false;
            }

            return stream != null;
        }

        /// <summary>
        /// The predicate receives each object's UTC access time and returns true to remove it. The
        /// result is the number of timestamp files selected, counted before deletion, so deletes
        /// that fail are still counted.
        /// </summary>
        public override int RemoveUnusedObjects(Func<DateTime, bool> func)
        {
            // Reused for every timestamp file; 64 bytes holds the decimal file-time text written
            // by UpdateTimeStamp, which is about 18 digits.
            var buffer = new byte[64];

            // Searches the whole tree below the root; a missing root makes Directory.GetFiles
            // throw to the caller.
            string[] timestampFiles = Directory.GetFiles(_rootDirectory, string.Format("*{0}", FileSystemCache.TimestampExtension), SearchOption.AllDirectories);

            var objectsToDelete = new List<string>();
            foreach (var timestampFile in timestampFiles)
            {
                try
                {
                    using (var stream = new FileStream(timestampFile, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        int readCount = stream.Read(buffer, 0, 64);
                        string timestampString = buffer.DecodeFromASCII(readCount);
                        // Parses back the file-time number written by UpdateTimeStamp; unreadable
                        // or non-numeric content is logged and that file is left in place.
                        var accessTime = DateTime.FromFileTimeUtc(long.Parse(timestampString));
                        if (func(accessTime))
                        { 
                            objectsToDelete.Add(timestampFile);
                        }
                    }

                }
                catch (Exception)
                {
                    Log.Warning(LogId.Cache, "Error while getting timestamp from '{0}'.", timestampFile);
                }
            }

            foreach (var objectToDelete in objectsToDelete)
            {
                this.SafeDeleteFile(objectToDelete);
                // The timestamp file and its object file are deleted separately, so a failure on
                // one does not stop the other.
                this.SafeDeleteFile(objectToDelete.ChangeExtension(FileSystemCache.ObjectExtension));

                string containingDir = Path.GetDirectoryName(objectToDelete);

                try
                {
                    // Walks upward while directories are empty, e.g. removing the last hierarchy
                    // of a dimension can remove the dimension, user, cube and alias directories in
                    // turn, each only if nothing else remains in it.
                    while (string.IsNullOrEmpty(containingDir) == false)
                    {
                        if (containingDir.IsEmptyDirectory() == false)
                            break;

                        // The parent is taken before the directory is deleted, then the loop moves
                        // on to it.
                        string parentDirectory = containingDir.GetParentDirectory();
                        Directory.Delete(containingDir);
                        containingDir = parentDirectory;

                        // Stop if we reach the root.
                        if (string.Compare(containingDir, _rootDirectory, true) == 0)
                            break;
                    }
                }
                catch (Exception)
                {
                    // A failure ends pruning for this object only; the outer loop continues with
                    // the next one.
                    Log.Warning(LogId.Cache, "Error while deleting directory '{0}'.", containingDir);
                }
            }

            return objectsToDelete.Count;
        }

        /// <summary>
        /// Deletes a file, logging instead of throwing when deletion fails.
        /// </summary>
        private void SafeDeleteFile(string path)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception)
            {
                Log.Warning(LogId.Cache, "Error while deleting file '{0}'.", path);
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Hashes a name with MD5 and returns 32 lowercase hex characters, giving a path segment
        /// made only of 0-9 and a-f.
        /// </summary>
        private static string FixPathMD5(string input)
        {
            using (var md5 = MD5.Create())
            {
                var textsReader = new TextsReader(new[] { input });
                byte[] md5Result = md5.ComputeHash(textsReader);
                return BytesToHex(md5Result);
            }
        }

        /// <summary>
        /// Two hex digits per byte, e.g. bytes 0x0A, 0xFF give "0aff".
        /// </summary>
        private static string BytesToHex(byte[] data)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                builder.Append(data[i].ToString("x2"));
            }

            return builder.ToString();
        }


        /// <summary>
        /// Writes the current time as a UTC Windows file time in decimal ASCII to the timestamp
        /// path derived with ChangeExtension, replacing any earlier value; RemoveUnusedObjects
        /// reads it back with FromFileTimeUtc.
        /// </summary>
        private void UpdateTimeStamp(string cachedObjectPath)
        {
            string timestampString = DateTime.Now.ToFileTimeUtc().ToString();

            try
            {
                using (var stream = new FileStream(cachedObjectPath.ChangeExtension(FileSystemCache.TimestampExtension), FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    byte[] buffer = timestampString.EncodeToASCII();
                    stream.Write(buffer, 0, buffer.Length);
                    stream.Flush();
                }
            }
            catch (Exception ex)
            {
                // Timestamp failures are only logged, so the object stream stays usable, but
                // removal will judge it by an older time, or never find it if no timestamp file
                // exists.
                Log.Warning(LogId.Cache, "Error updating cached object timestamp: {0}", ex.Message);
            }
        }

        #endregion
    }
}
