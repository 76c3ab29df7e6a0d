using System;
using System.IO;
using System.Windows.Forms;

namespace Dorveren.Compress.Utility
{
    class Program
    {
        private const string INSTALLERLOGFILE = "\\CustomUtils_log.txt";
        private static void Main(string[] args)
        {
            try
            {
                // With fewer than two arguments the utility exits silently.
                if (args.Length > 1)
                {
                    //when u execute this utility pass the source zip file path and workspaces folder path as an parameter.
                    string CompressedFile = args[0];
                    string WSpath = args[1];
                    try
                    {
                        DeleteSocialFolders(WSpath);
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            // The log folder is the optional third argument; if it is missing, the
                            // failure is swallowed and nothing is logged.
                            string deploylogPath = args[2];
                            if (!Directory.Exists(deploylogPath))
                            {
                                Directory.CreateDirectory(deploylogPath);
                            }
                            // The file name starts with a backslash, so the log folder must be
                            // passed without a trailing one.
                            using (StreamWriter sr = new StreamWriter(deploylogPath + INSTALLERLOGFILE, true))
                            {
                                LogComment(sr, "Error: Deleting SocialSpace Folder and Files" + ex.Message);
                            }
                        }
                        catch { }
                    }
                    // Extraction still runs when the clean-up failed, so stale subfolders may
                    // remain alongside the new files.
                    CompressUtility.ExtractFiles(CompressedFile, WSpath);
                }
            }
            catch (Exception ex)
            {
                // Any extraction or unexpected failure ends here as a message box, so the process
                // exits normally.
                MessageBox.Show("Error extracting files" + ex.Message);
            }
        }
        //method to delete the subfolders of Workspaces.
        public static void DeleteSocialFolders(string dir)
        {
            try
            {
                DirectoryInfo directoryPath = new DirectoryInfo(dir);
                DirectoryInfo subDir;
                if (directoryPath.Exists)
                {
                    foreach (DirectoryInfo subdir in directoryPath.GetDirectories())
                    {
                        subDir = subdir;
                        subDir.Delete(true);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        /// <summary>
        /// Unlike DeleteSocialFolders, this also removes top-level files and throws if the folder
        /// does not exist.
        /// </summary>
        public static void DeleteAllFoldersAndFiles(string dir)
        {
            DirectoryInfo directoryPath = new DirectoryInfo(dir);
            FileInfo file;
            DirectoryInfo subDir;
            foreach (FileInfo filedir in directoryPath.GetFiles())
            {
                file = filedir;
                file.Delete();
            }
            foreach (DirectoryInfo subdir in directoryPath.GetDirectories())
            {
                subDir = subdir;
                subDir.Delete(true);
            }
        }
        public static void LogComment(StreamWriter sr, string comment)
        {
            sr.WriteLine(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + " " + comment);
        }
    }
}
