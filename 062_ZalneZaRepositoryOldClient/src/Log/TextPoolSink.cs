/*
 * Writes log entries as text into a size-limited, rolling set of files that several processes can
 * share. Text from the Write methods is held in a per-instance cache of up to 50 entries. It
 * reaches disk when the cache overflows, when caching is switched off (by a registry value or an
 * unhandled exception), or on Flush. Before each disk write the sink takes a byte-range lock on a
 * separate sync file; if that lock is busy, the text goes back into the cache instead of blocking.
 * The append creates the current file if needed and, when the size limit would be passed, prunes
 * and shifts the numbered archives before renaming the current file to the next free number.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using AlnoLix.LogAPI;
using ZalneZa.Repository.OldClient.Configuration;
using ZalneZa.Common.Application;

namespace ZalneZa.Repository.OldClient.Log
{
    /// <summary>
    /// Appends log text to FileName.txt in FileFolder. Text is buffered in a cache of each
    /// instance, and the file is guarded across processes by locking the first 100 bytes of
    /// FileName.sync. When the file would exceed MaximumFileSize MB, it rolls into FileName_1.txt,
    /// FileName_2.txt and so on.
    /// </summary>
    public class TextPoolSink : ILogSink
    {
        /// <summary>
        /// Per-user registry key read on each construction; its TextProtocolCache value set to 0
        /// turns text caching off.
        /// </summary>
        private const string Const_RegistryPath = @"Software\TORVODEX AG\DecisionWare Common Object Store";
        private const string Const_TextProtocolCache = "TextProtocolCache";
        public const string Const_FileExtension = ".txt";
        public const string Const_SyncFileExtension = ".sync";
        /// <summary>
        /// Number of entries an instance holds before the next write sends them all, plus the new
        /// text, to disk in one append.
        /// </summary>
        private const int Const_MaxTextCacheSize = 50;

        /// <summary>
        /// Supplies the folder, base file name, maximum size in MB and maximum file count used by
        /// all path and rolling logic.
        /// </summary>
        private TextFileSink m_refTextFileSinkConfig = null;
        /// <summary>
        /// The sync file only ever gets a single byte written; it exists so that processes can lock
        /// a byte range of it around each append.
        /// </summary>
        private string m_strSyncFilePath = null;
        private string m_strCurrentFilePath = null;
        /// <summary>
        /// Oldest archive, deleted by MoveFiles before the remaining archives shift down.
        /// </summary>
        private string m_strFirstArchivePath = null;

        public TextPoolSink(TextFileSink textFileSinkConfig)
        {
            m_refTextFileSinkConfig = textFileSinkConfig;
            // Paths are built by concatenation, e.g. folder C:\Logs and name App give
            // C:\Logs\App.sync, C:\Logs\App.txt and C:\Logs\App_1.txt.
            m_strSyncFilePath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar +
                m_refTextFileSinkConfig.FileName + Const_SyncFileExtension;
            m_strCurrentFilePath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar +
                m_refTextFileSinkConfig.FileName + Const_FileExtension;
            m_strFirstArchivePath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar +
                m_refTextFileSinkConfig.FileName + "_1.txt";
            // Each construction adds another subscription of the same static handler, so it runs
            // once per instance built in the AppDomain.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);
            try
            {
                // A failure to open the key with write access, and a value that is not an int (the
                // cast throws), both land in the empty catch and leave caching on.
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(Const_RegistryPath, true))
                {
                    if (regKey != null)
                    {
                        object oValue = regKey.GetValue(Const_TextProtocolCache);
                        if (oValue != null)
                        {
                            int iValue = (int)oValue;
                            // Only an explicit 0 turns caching off; because the flag is static,
                            // this disables it for every instance, including ones built earlier.
                            if (iValue == 0)
                            {
                                m_UseTextCache = false;
                            }
                        }

                        regKey.Close();
                    }
                }
            }
            catch (Exception)
            {
                // Do nothing...
            }
        }

        #region Private Members
        /// <summary>
        /// The cache and its size belong to this instance; the on/off flag and the lock are static
        /// and shared by every instance in the AppDomain.
        /// </summary>
        private static bool m_UseTextCache = true;
        private string[] m_TextCache = new string[Const_MaxTextCacheSize];
        private int m_TextCacheSize = 0;
        private static readonly Object m_TextLock = new Object();
        #endregion

        /// <summary>
        /// Turns caching off so that later writes go straight to disk; the next WriteToCurrentFile
        /// call on an instance also drains that instance's pending entries together with its own
        /// text.
        /// </summary>
        private static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            lock (m_TextLock)
            {
                m_UseTextCache = false;
            }

            if (e.ExceptionObject != null)
            {
                ApplicationContext.Log.Critical(typeof(TextPoolSink), (Exception)e.ExceptionObject, "Unhandled exception occured.");
            }
            else
            {
                ApplicationContext.Log.Critical(typeof(TextPoolSink), "Unhandled exception occured.");
            }

            lock (m_TextLock)
            {
                m_UseTextCache = false;
            }
        }

        /// <summary>
        /// Holds the static lock for the whole call and clears the cache flag only around the inner
        /// write, so WriteToCurrentFile takes its direct path; Monitor locks are reentrant, so the
        /// nested lock does not block. Returns false when another process held the sync file: the
        /// joined text is then put back into the cache as one entry, leaving the size at 1.
        /// </summary>
        public bool Flush()
        {
            bool result = true;
            lock (m_TextLock)
            {
                if (m_TextCacheSize > 0)
                {
                    // Merge all texts and write ONCE.
                    string strFullText = string.Empty;

                    StringBuilder builder = new StringBuilder();
                    for (int i = 0; i < m_TextCacheSize; i++)
                    {
                        builder.Append(m_TextCache[i]);
                        m_TextCache[i] = null;
                    }

                    if (strFullText != null && strFullText.Length > 0)
                    {
                        builder.Append(strFullText);
                    }

                    // Reset before the write so the inner call finds no cached entries to prepend;
                    // it either writes the joined text or re-caches it alone.
                    m_TextCacheSize = 0;

                    // Forcefully write all text to the file.
                    bool cachePreservedValue = m_UseTextCache;
                    m_UseTextCache = false;
                    WriteToCurrentFile(builder.ToString(), false);
                    m_UseTextCache = cachePreservedValue;
                }
                result = m_TextCacheSize == 0;
            }

            return result;
        }

        /// <summary>
        /// Joins the ToString of every object into one text, so the batch is cached, counted and
        /// written as a single entry; a null element throws, and the catch drops the whole batch.
        /// </summary>
        protected void DoWrite(ILogObject[] arrlogObject)
        {
            if (arrlogObject != null)
            {
                try
                {
                    StringBuilder builder = new StringBuilder();
                    for (int i = 0; i < arrlogObject.Length; i++)
                    {
                        builder.Append(arrlogObject[i].ToString());
                    }

                    string strText = builder.ToString();
                    WriteToCurrentFile(strText, false);
                }
                catch (Exception)
                {
                    // Do nothing.
                }
            }
        }
        protected void DoWrite(ILogObject logObject)
        {
            if (logObject != null)
            {
                try
                {
                    string strText = logObject.ToString();
                    WriteToCurrentFile(strText, false);
                }
                catch (Exception)
                {
                    // Do nothing.
                }
            }
        }

        /// <summary>
        /// Needed before sizing and rolling, because FileInfo.Length throws for a missing file and
        /// MoveCurrentToNewFile needs a source file to rename.
        /// </summary>
        protected void CreateEmptyCurrent()
        {
            if (!File.Exists(m_strCurrentFilePath))
            {
                using (StreamWriter sw = File.CreateText(m_strCurrentFilePath))
                {
                    sw.Close();
                }
            }
        }

        protected long GetCurrentFileSize()
        {
            FileInfo fileInfo;
            try
            {
                fileInfo = new FileInfo(m_strCurrentFilePath);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return fileInfo.Length;
        }

        /// <summary>
        /// With caching on, the text is stored and nothing is written until the 51st call, which
        /// joins the 50 stored entries with its own text into one write. With caching off, any
        /// stored entries are prepended to the text. The disk work below runs outside the static
        /// lock.
        /// </summary>
        protected void WriteToCurrentFile(string text, bool force)
        {
            lock (m_TextLock)
            {
                if (m_UseTextCache)
                {
                    if (m_TextCacheSize == Const_MaxTextCacheSize)
                    {
                        StringBuilder builder = new StringBuilder();
                        for (int i = 0; i < Const_MaxTextCacheSize; i++)
                        {
                            builder.Append(m_TextCache[i]);
                            m_TextCache[i] = null;
                        }
                        builder.Append(text);
                        m_TextCacheSize = 0;
                        text = builder.ToString();
                    }
                    else
                    {
                        m_TextCache[m_TextCacheSize] = text;
                        m_TextCacheSize++;
                        // A null text skips the whole file section below.
                        text = null;
                    }
                }
                else
                {
                    if (m_TextCacheSize > 0)
                    {
                        StringBuilder builder = new StringBuilder();
                        for (int i = 0; i < m_TextCacheSize; i++)
                        {
                            builder.Append(m_TextCache[i]);
                            m_TextCache[i] = null;
                        }
                        builder.Append(text);
                        m_TextCacheSize = 0;
                        text = builder.ToString();
                    }
                }
            }

            if (text != null)
            {
                try
                {
                    using (FileStream fs = new FileStream(m_strSyncFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
                    {
                        // Gives the sync file at least one byte before a range of it is locked.
                        if (fs.Length <= 0)
                        {
                            fs.WriteByte(0);
                        }

                        bool lockSuccessful = false;
                        bool tryFinished = false;
                        int tryCount = 0;
                        // Retrying applies only when force is true: up to 1000 attempts, each
                        // followed by a random 0 to 99 ms sleep. Without force, the first failure
                        // ends the loop.
                        int maxTryCount = 1000;

                        do
                        {
                            tryCount++;
                            try
                            {
                                // Locking bytes 0 to 99 is the cross-process guard; if another
                                // process holds the range, this throws IOException.
                                fs.Lock(0, 100);
                                tryFinished = true;
                                lockSuccessful = true;
                            }
                            catch (IOException)
                            {
                                if (!force)
                                {
                                    lock (m_TextLock)
                                    {
                                        // Re-caches the text so a later write or Flush retries it;
                                        // when the cache is full, the text is appended to the last
                                        // entry so the size stays at 50.
                                        if (m_TextCacheSize < Const_MaxTextCacheSize)
                                        {
                                            m_TextCache[m_TextCacheSize] = text;
                                            m_TextCacheSize++;
                                        }
                                        else
                                        {
                                            m_TextCache[m_TextCacheSize - 1] += text;
                                        }
                                    }
                                    tryFinished = true;
                                }
                                else
                                {
                                    Random random = new Random();
                                    lockSuccessful = false;
                                    Thread.Sleep(random.Next(100));
                                }
                            }

                        }
                        // If the lock is successful or the try limit has been reached,
                        // try and continue.
                        while (!tryFinished && tryCount < maxTryCount);

                        try
                        {
                            if (lockSuccessful)
                            {
                                // Calls the single-argument overload, which swallows its own
                                // errors, so Unlock is still reached after a failed append.
                                WriteToCurrentFile(text);
                                fs.Unlock(0, 100);
                            }
                            else
                            {
                                // We're forcing and lock didn't work! Let's give it a shot...
                                if (force && tryCount >= maxTryCount)
                                {
                                    try
                                    {
                                        WriteToCurrentFile(text);
                                    }
                                    catch { }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Do nothing.
                        }
                    }
                }
                catch (Exception)
                {
                    // Do nothing.
                }

            }
        }

        /// <summary>
        /// Rolls first when the current size plus text.Length would pass MaximumFileSize MB; with a
        /// setting of 5, the limit is 5 × 1024 × 1024 = 5,242,880. An exception from the rolling
        /// steps reaches the outer catch, so this text is not appended.
        /// </summary>
        private void WriteToCurrentFile(string text)
        {
            if (text != null)
            {
                try
                {
                    CreateEmptyCurrent();

                    if (GetCurrentFileSize() + text.Length > m_refTextFileSinkConfig.MaximumFileSize * 1024 * 1024)
                    {
                        MakeRoom();
                    }

                    try
                    {
                        using (StreamWriter fs = File.AppendText(m_strCurrentFilePath))
                        {
                            try
                            {
                                fs.Write(text);
                                fs.Flush();
                            }
                            finally
                            {
                                fs.Close();
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Do nothing.
                    }
                }
                catch (Exception)
                {
                    // Do nothing.
                }
            }
        }

        #region Text File Rolling Implementation

        /// <summary>
        /// With MaximumFileCount 3 and the files FileName.txt, _1 and _2, the count is 3, so
        /// MoveFiles deletes _1 and renames _2 to _1; the count is then 2, and the current file
        /// becomes _2. A count above the maximum is first cut down by RemoveFiles.
        /// </summary>
        protected void MakeRoom()
        {
            if (GetFileCount() > m_refTextFileSinkConfig.MaximumFileCount)
            {
                RemoveFiles();
            }

            if (GetFileCount() == m_refTextFileSinkConfig.MaximumFileCount)
            {
                MoveFiles();
            }

            MoveCurrentToNewFile();
        }

        /// <summary>
        /// Each FileName_N.txt raises the count to at least N + 1, and the current file raises it to at least 1.
        /// Names with a non-numeric suffix are ignored. For example, with FileName.txt listed
        /// first, then FileName_1.txt and FileName_2.txt, the result is 3.
        /// </summary>
        protected int GetFileCount()
        {
            DirectoryInfo diLogDirectory = new DirectoryInfo(m_refTextFileSinkConfig.FileFolder);
            FileInfo[] fiLogFiles = diLogDirectory.GetFiles(m_refTextFileSinkConfig.FileName + "*.txt");

            int count = 0;
            for (int i = 0; i < fiLogFiles.Length; i++)
            {
                string strFileName = fiLogFiles[i].Name;
                strFileName = Path.GetFileNameWithoutExtension(strFileName);

                // The current file sets count to 1 only if no archive has raised it yet, so the
                // listing order does not change the result.
                if (strFileName == m_refTextFileSinkConfig.FileName)
                {
                    if (count < 1)
                    {
                        count = 1;
                    }
                    continue;
                }
                else if (strFileName.StartsWith(m_refTextFileSinkConfig.FileName + "_"))
                {
                    string strIndex = strFileName.Substring(m_refTextFileSinkConfig.FileName.Length + 1);
                    int intIndex;
                    // A suffix such as 01 parses as 1; a suffix such as old fails and is skipped.
                    if (Int32.TryParse(strIndex, out intIndex))
                    {
                        if (intIndex >= count)
                        {
                            count = intIndex + 1;
                        }
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// The name comes from the count at call time, which is one past the highest archive
        /// number; with no archives, the current file becomes FileName_1.txt.
        /// </summary>
        protected void MoveCurrentToNewFile()
        {
            string strNewFileName = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar +
                m_refTextFileSinkConfig.FileName + "_" + GetFileCount().ToString() + Const_FileExtension;

            File.Move(m_strCurrentFilePath, strNewFileName);
        }

        /// <summary>
        /// Keeps the newest MaximumFileCount − 1 archives, renumbered from 1. With 3 and archives
        /// _1 to _5 (count 6), intCount is 5 and intMaxCount is 2, so _1 to _3 are deleted and _4
        /// and _5 become _1 and _2. File.Delete does nothing for a missing number, but File.Move
        /// throws, which ends the roll.
        /// </summary>
        protected void RemoveFiles()
        {
            int intCount = GetFileCount() - 1;
            int intMaxCount = m_refTextFileSinkConfig.MaximumFileCount - 1;

            string strFileTemplate = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar +
                m_refTextFileSinkConfig.FileName + "_{0}.txt";

            for (int i = 1; i < intCount - intMaxCount + 1; i++)
            {
                File.Delete(string.Format(strFileTemplate, i.ToString()));
            }

            int regIndex = 0;
            for (int i = intCount - intMaxCount + 1; i <= intCount; i++)
            {
                regIndex++;
                File.Move(string.Format(strFileTemplate, i.ToString()), string.Format(strFileTemplate, regIndex.ToString()));
            }
        }

        /// <summary>
        /// Called when the count equals MaximumFileCount: drops the oldest archive _1 and shifts _2
        /// through _(max − 1) down by one, freeing the top number for MoveCurrentToNewFile. Each
        /// failed rename is ignored on its own. With 2, only _1 is deleted.
        /// </summary>
        protected void MoveFiles()
        {
            if (m_refTextFileSinkConfig.MaximumFileCount == 2)
            {
                File.Delete(m_strFirstArchivePath);
                return;
            }

            File.Delete(m_strFirstArchivePath);

            string strFileTemplate = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar +
                m_refTextFileSinkConfig.FileName + "_{0}.txt";

            int intCount1 = 0;
            for (int i = 2; i <= m_refTextFileSinkConfig.MaximumFileCount - 1; i++)
            {
                intCount1 = i - 1;
                try
                {
                    File.Move(string.Format(strFileTemplate, i.ToString()), string.Format(strFileTemplate, intCount1.ToString()));
                }
                catch (Exception)
                {
                    // Do nothing.
                }
            }
        }

        #endregion

        #region ILogSink Members

        /// <summary>
        /// Every exception is swallowed, so writing a log entry never throws to the caller.
        /// </summary>
        public void Write(ILogObject logObject)
        {
            try
            {
                DoWrite(logObject);
            }
            catch (Exception)
            {
                // Do nothing.
            }
        }

        public void Write(ILogObject[] arrlogObject)
        {
            try
            {
                DoWrite(arrlogObject);
            }
            catch (Exception)
            {
                // Do nothing.
            }
        }

        public void Write(byte[] arrlogObjectStream)
        {
        }

        public LogType LogType
        {
            get
            {
                return LogType.TextFilePool;
            }
        }

        #endregion

        /// <summary>
        /// Deletes prefixname.txt and every prefixname_N.txt whose N reads back unchanged as an
        /// integer. So _7 is deleted, _07 stays because 7 differs from 07, and _x makes
        /// Convert.ToInt32 throw, which the per-file catch absorbs. A name such as
        /// prefixnameOld.txt has no underscore after the prefix and is kept.
        /// </summary>
        public static void DeleteLogFiles(string path, string prefixname)
        {
            try
            {
                if (Directory.Exists(path) && path.Length != 0)
                {
                    var filepaths = Directory.GetFiles(path, prefixname + "*" + Const_FileExtension);
                    for (int i = 0; i < filepaths.Length; i++)
                    {
                        try
                        {
                            string filename = Path.GetFileNameWithoutExtension(filepaths[i]);
                            if (filename == prefixname)
                            {
                                File.Delete(filepaths[i]);
                                continue;
                            }
                            
                            string sequencecode = filename.Substring(prefixname.Length);
                            if (sequencecode.StartsWith("_"))
                            {
                                sequencecode = sequencecode.Substring(1);
                                int sequencecode_int = Convert.ToInt32(sequencecode);
                                if (sequencecode == sequencecode_int.ToString())
                                {
                                    File.Delete(filepaths[i]);
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
