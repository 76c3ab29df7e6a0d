/*
 * Writes log text to a size-capped current file plus numbered archive files in one folder, holding
 * recent entries in a small in-memory cache before they reach disk. Write and DoWrite turn log
 * objects into text and hand it to WriteToCurrentFile. That method either queues the text or joins
 * the queue with it, takes a byte-range lock on a shared sync file, and appends to the current
 * file. When an append would pass the configured size, MakeRoom trims and renumbers the archives
 * and renames the current file to the next free number.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;

using ZalneZa.Common;
using ZalneZa.Common.Application;

using AlnoLix.LogAPI;
using Microsoft.Win32;

using AlnoLix.Tools.Configuration;

namespace AlnoLix.Tools.Log
{
    /// <summary>
    /// Writes log objects in a rolling log file pool with notification
    /// </summary>
    public class TextPoolSink : ILogSink
    {
        private const string Const_RegistryPath = @"Software\TORVODEX AG\DecisionWare Common Object Store";
        private const string Const_TextProtocolCache = "TextProtocolCache";
        /// <summary>
        /// Static, so one registry value or one unhandled exception turns caching off for every
        /// instance in the process.
        /// </summary>
        private static bool m_UseTextCache = true;

        /// <summary>
        /// Fixed file extension
        /// </summary>
        public const string Const_FileExtension = ".txt";

        /// <summary>
        ///  Sync file extension
        /// </summary>
        public const string Const_SyncFileExtension = ".sync";

		/// <summary>
		/// Number of texts queued before a write reaches disk; the 51st call writes all 50 queued
		/// texts plus its own in one append.
		/// </summary>
		private const int Const_MaxTextCacheSize = 50;

        /// <summary>
        /// Per-instance queue. Slots 0 to m_TextCacheSize-1 hold text and the rest are null,
        /// because every drain resets emptied slots to null.
        /// </summary>
        private string[] m_TextCache	= new string[Const_MaxTextCacheSize];
		private int m_TextCacheSize	= 0;
		/// <summary>
		/// One static lock guards every instance's cache fields and the static cache switch.
		/// </summary>
		private static readonly object m_TextLock = new object();

        private TextFileSink m_refTextFileSinkConfig = null;
        private string m_strSyncFilePath = null;
        private string m_strCurrentFilePath = null;
        private string m_strFirstArchivePath = null;

        public TextPoolSink(AlnoLix.Tools.Configuration.TextFileSink textFileSinkConfig)
        {
            m_refTextFileSinkConfig = textFileSinkConfig;			
			// All three paths share FileFolder and FileName. For folder C:\Logs and name app this
			// gives C:\Logs\app.sync, C:\Logs\app.txt and C:\Logs\app_1.txt.
			m_strSyncFilePath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + Const_SyncFileExtension;
			m_strCurrentFilePath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + Const_FileExtension;
			m_strFirstArchivePath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + "_1" + Const_FileExtension;

            // Each construction subscribes the same static handler again, so with two sinks it
            // runs twice per unhandled exception.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);            

            try
            {
                // If the key or value is missing, the cache stays in its current state. A value
                // that is not an integer makes the cast throw, which the catch below swallows.
                using (RegistryKey ds = Registry.CurrentUser.OpenSubKey(Const_RegistryPath, true))
                {
                    if (ds != null)
                    {
                        // A value of 0 in the registry disables the text cache.
                        object obj = ds.GetValue(Const_TextProtocolCache);
                        if (obj != null)
                        {                         
                            // Only exactly 0 disables the cache; any other number leaves it as it
                            // is.
                            if ((int)obj == 0)
                            {
                                m_UseTextCache = false;
                            }
                        }
                        ds.Close();
                    }
                }
            }
            catch (Exception)
            {
                // do nothing
            }
        }

        /// <summary>
        /// Turns caching off so that later texts are written straight through instead of waiting in
        /// a queue, then logs the exception as critical. It clears the flag again after the logging
        /// call returns.
        /// </summary>
        static void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
        {
            bool locked = false;
            try
            {
                // Monitor.Enter with the ref flag sets locked only when the lock was really taken,
                // so the finally releases it only in that case.
                Monitor.Enter(m_TextLock, ref locked);
                m_UseTextCache = false;
            } 
            finally
            {
                if (locked)
                {
                    Monitor.Exit(m_TextLock);
                }
            }

            // ExceptionObject is cast to Exception. A non-Exception object would throw here,
            // inside the handler.
            if (e.ExceptionObject != null)
            {
                ApplicationContext.Log.Critical(typeof(TextPoolSink), (Exception)e.ExceptionObject, "Unhandled exception occured.");
            }
            else
            {
                ApplicationContext.Log.Critical(typeof(TextPoolSink), "Unhandled exception occured.");
            }

            locked = false;
            try
            {
                Monitor.Enter(m_TextLock, ref locked);
                m_UseTextCache = false;
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(m_TextLock);
                }
            }
        }

        /// <summary>
        /// Flushe the cache
        /// </summary>
        /// <returns>True if cache is empty</returns>
        public bool Flush()
        {
            // The cache belongs to this sink instance, so a flush writes only its own queued
            // entries into this instance's file.
            bool bIsEmpty = true;
            bool locked = false;

            try
            {
                // The same lock is taken again inside WriteToCurrentFile. This works because
                // Monitor is re-entrant for the owning thread.
                Monitor.Enter(m_TextLock, ref locked);

                // write cache if synchro file is free
                if (m_TextCacheSize > 0)
                {
                    string text = string.Empty;
                    StringBuilder buffer = new StringBuilder();
				    // Joins the queued texts in arrival order and nulls each slot. For example,
				    // three queued lines become one string with the first line at the start.
				    for (int i = 0; i < m_TextCacheSize; i++)
				    {
                        buffer.Append(m_TextCache[i]);
                        m_TextCache[i] = null;
				    }
				    buffer.Append(text);
				    m_TextCacheSize = 0;

                    // Turning the switch off for this call keeps WriteToCurrentFile from queuing
                    // the joined text again. The previous setting is put back afterwards, all
                    // under the lock.
                    bool wasUsed = m_UseTextCache;
                    m_UseTextCache = false;
                    WriteToCurrentFile(buffer.ToString(), false);
                    m_UseTextCache = wasUsed;
                }

                // return result
                bIsEmpty = (m_TextCacheSize == 0);
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(m_TextLock);
                }
            }

            // After a write, the count is non-zero only when the sync lock was busy and
            // WriteToCurrentFile put the text back into the queue. In that case Flush reports
            // false.
            return bIsEmpty;
        }


        /// <summary>
        /// Warning: This is an extremely performance critical method !!!
        /// Writes the log entry into the logging file sinks.
        /// </summary>
        /// <param name="arrlogObject"></param>
        protected void DoWrite(ILogObject [] arrlogObject)
        {
            // A null array is ignored. A null element throws inside the loop, and the catch drops
            // the whole batch.
            if (arrlogObject != null)
            {
                try
                {
                    StringBuilder buffer = new StringBuilder();
                    // Texts are concatenated with no separator, so line ends must come from each
                    // object's own ToString.
                    for (int i = 0; i < arrlogObject.Length; i++)
                    {
                        buffer.Append(arrlogObject[i].ToString());
                    }
                    string text = buffer.ToString();
                    WriteToCurrentFile(text,false);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Warning: This is an extremely performance critical method !!!
        /// Writes the log entry into the logging file sinks.
        /// </summary>
        /// <param name="logObject"></param>
        protected void DoWrite(ILogObject logObject)
        {
            // A single object goes through the same cache and lock path as a batch. Errors are
            // swallowed, so a failed write is lost silently.
            if (logObject != null)
            {
                try
                {
                    string text = logObject.ToString();
                    WriteToCurrentFile(text,false);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Makes sure the current file exists before its size is read; an existing file is left
        /// untouched.
        /// </summary>
        protected void CreateEmptyCurrent()
        {			
            if (!File.Exists(m_strCurrentFilePath))
            {
                // create an empty file
                using(StreamWriter writer = File.CreateText(m_strCurrentFilePath)) 
                {
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Returns the current file's length in bytes. A missing file makes FileInfo.Length throw,
        /// so callers create the file first.
        /// </summary>
        protected long GetCurrentFileSize()
        {			
            FileInfo oInfo = null;
            try
            {
                oInfo = new FileInfo(m_strCurrentFilePath);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            return oInfo.Length;
        }

        /// <summary>
        /// The first block decides, under the lock, what to write. A null text means the entry was
        /// only queued. Otherwise the text goes out under the sync file lock.
        /// </summary>
        protected void WriteToCurrentFile(string text, bool force)
        {
            lock (m_TextLock)
            {
                // With caching on, the queue grows by one text per call until it holds 50. The
                // call after that drains everything together with its own text.
                if (m_UseTextCache)
                {
                    // Only reached when the queue is full. The 50 queued texts come first and the
                    // new text last, then the queue is empty again.
                    if (m_TextCacheSize == Const_MaxTextCacheSize)
                    {
                        StringBuilder sb = new StringBuilder();
                        for (int i = 0; i < Const_MaxTextCacheSize; i++)
                        {
                            sb.Append(m_TextCache[i]);
                            m_TextCache[i] = null;
                        }
                        sb.Append(text);
                        m_TextCacheSize = 0;
                        text = sb.ToString();
                    }
                    else
                    {
                        // Queues the text and ends the call; nothing reaches disk until the queue
                        // fills or Flush runs.
                        m_TextCache[m_TextCacheSize] = text;
                        m_TextCacheSize++;
                        // stop writing
                        text = null;
                    }
                }
                // synchro file won't be used
                else if (m_TextCacheSize > 0)
                {
                    // With caching off, any leftover queued texts are written ahead of the new one
                    // so that order is kept.
                    StringBuilder sb = new StringBuilder();
                    for (int i = 0; i < m_TextCacheSize; i++)
                    {
                        sb.Append(m_TextCache[i]);
                        m_TextCache[i] = null;
                    }
                    sb.Append(text);
                    m_TextCacheSize = 0;
                    text = sb.ToString();
                    sb = null;
                }
            }

            // A null text only skips the write. The sync file serves as a lock shared by every
            // writer that uses the same folder and name.
            if (text != null)
            {
                try
                {
					// FileShare.ReadWrite lets other handles open the sync file at the same time;
					// the range lock below decides who may write.
					using (FileStream fs = new FileStream(m_strSyncFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
					{
						// A new or empty sync file gets a single zero byte before it is locked.
						if(fs.Length <= 0)
						{
							fs.WriteByte(System.Convert.ToByte(0));
						}
						
						int tries = 0;
						// The retry limit only matters with force set; without force the loop ends
						// after the first attempt either way.
						const int MaX_TRIES = 1000;
						bool aquired = false;
						bool canWrite = false;
						do
						{
							++tries;
                            try
                            { 
							    // Locks bytes 0 to 99. An IOException here means another handle
							    // already holds that range.
							    fs.Lock(0,100);
                                canWrite = true;
                                aquired = true;                                    
                            }
                            catch (IOException)
                            {
                                // Without force, a busy lock puts the text back into the cache under
                                // m_TextLock and gives up; a full cache takes it in its last slot.
                                if(!force)
                                {
                                    lock (m_TextLock)
                                    {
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
                                    aquired = true;
                                    canWrite = false;
                                }
                                else
                                {
                                    aquired = false;
                                    // With force, each failed attempt waits a random 0 to 99 ms,
                                    // so up to 1000 attempts can take roughly 100 seconds in the
                                    // worst case.
                                    Thread.Sleep((new Random()).Next(100));
                                }
                            }
						}
						while(!aquired && tries < MaX_TRIES);

                        // The append happens while the range is still locked, and the range is
                        // unlocked before the stream is disposed.
                        if (canWrite)
						{
                            // Calls the one-argument overload, which handles size checks and
                            // rotation.
                            WriteToCurrentFile(text);
							try
							{
								fs.Unlock(0,100);
							}
							catch (Exception)
							{
							}								                        
						}
						else if (force && tries >= MaX_TRIES)
						{
                            try
                            {
							    // Force write when flushing
							    WriteToCurrentFile(text);
                            }
                            catch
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

        /// <summary>
        /// Appends text to the current file and rotates first when the new text would push it past
        /// the limit. Every error is swallowed, so a failed rotation or append drops the text.
        /// </summary>
        private void WriteToCurrentFile(string text)
        {
            if (text != null)
            {
                try
                {
                    CreateEmptyCurrent();
                    // MaximumFileSize is in megabytes; 5 gives 5 * 1024 * 1024 = 5242880. The
                    // text's character count is added to the file's byte length.
                    if (GetCurrentFileSize() + text.Length > m_refTextFileSinkConfig.MaximumFileSize * 1024 * 1024)
                    {
                        MakeRoom();
                    }
                    try
                    {
                        using (StreamWriter writer = File.AppendText(m_strCurrentFilePath))
                        {
                            try
                            {
                                writer.Write(text);
                                writer.Flush();
                            }
                            finally
                            {
                                writer.Close();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Order matters. Excess archives are removed first, then a full set is shifted down by
        /// one, and only then is the current file renamed into the freed number.
        /// </summary>
        protected void MakeRoom()
        {
            // More files than allowed, for example after the limit was lowered, are cut back by
            // RemoveFiles before the shift.
            if(GetFileCount() > m_refTextFileSinkConfig.MaximumFileCount)
            {
                RemoveFiles();
            }
            // With max 3 and files app.txt, app_1.txt and app_2.txt, MoveFiles deletes app_1,
            // renames app_2 to app_1, and the current file then becomes app_2.
            if(GetFileCount() == m_refTextFileSinkConfig.MaximumFileCount)
            {
                MoveFiles();
            }
            MoveCurrentToNewFile();
        }

        /// <summary>
        /// Returns one more than the highest archive number found, with the base file counting as
        /// 1. Visiting app.txt, app_1.txt and app_2.txt in that order gives 1, then 2, then 3.
        /// </summary>
        protected int GetFileCount()
        {
            DirectoryInfo diInfo = new DirectoryInfo(m_refTextFileSinkConfig.FileFolder);

            FileInfo[] arrFiles = diInfo.GetFiles(m_refTextFileSinkConfig.FileName + "*" + Const_FileExtension);

            int nCount = 0; // LAST is included in the loop


            for(int i = 0; i < arrFiles.Length; i++)
            {
                string f = arrFiles[i].Name;
                f = Path.GetFileNameWithoutExtension(f);
                // The "*" pattern also matches names like appX.txt. Those are ignored unless they
                // are the exact base name or start with the name plus "_".
                if(f == m_refTextFileSinkConfig.FileName)
                {
                    nCount++;
                }
                else
                {
                    // Check if the file name follows the settings
                    if (f.StartsWith(m_refTextFileSinkConfig.FileName + "_"))
                    {
                        // Takes the part after "app_", so "app_12" yields "12". It only counts
                        // when DWConvertion.IsNumeric accepts it.
                        string idWithPrefix = f.Substring(m_refTextFileSinkConfig.FileName.Length + 1);
                        if (DWConvertion.IsNumeric(idWithPrefix))
                        {
                            int n = Convert.ToInt32(idWithPrefix);
                            if (n >= nCount)
                            {
                                nCount = n + 1;
                            }
                        }
                    }
                }
            }

            return nCount;
        }
		
        /// <summary>
        /// The target number is the current file count, so with app.txt and app_1.txt present the
        /// current file becomes app_2.txt. The next write then recreates an empty app.txt.
        /// </summary>
        protected void MoveCurrentToNewFile()
        {			
            string strNewPath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + "_" + GetFileCount().ToString() + Const_FileExtension;

            File.Move(m_strCurrentFilePath, strNewPath);
        }

        /// <summary>
        /// Keeps the newest MaximumFileCount-1 archives and renumbers them from 1. With max 3 and
        /// app_1 to app_5, nLastId is 5 and nMaxCount is 2: app_1 to app_3 are deleted, then app_4
        /// becomes app_1 and app_5 becomes app_2.
        /// </summary>
        protected void RemoveFiles()
        {	
            int nLastId = GetFileCount() - 1;
            int nMaxCount = m_refTextFileSinkConfig.MaximumFileCount - 1; // Minus the LAST FILE

            string strPath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + "_" + "{0}" + Const_FileExtension;

            // Clean first few files
            for(int i = 1; i < nLastId - nMaxCount +1 ; i++)
            {
                // Deleting a number that does not exist does not throw, because File.Delete
                // ignores missing files.
                string strDelPath = string.Format(strPath, i.ToString());
                File.Delete(strDelPath);
            }

            // Remove and move
            int m = 0;
            for(int i = nLastId - nMaxCount + 1; i <= nLastId ; i++)
            {
                m++;
                string strMoveToPath = string.Format(strPath, i.ToString());
                string strMoveFromPath = string.Format(strPath, m.ToString());

                // Moves the file at the higher number i down to the lower number m.
                File.Move(strMoveToPath, strMoveFromPath);
            }
        }
		
        /// <summary>
        /// Drops archive 1 and shifts archives 2 to MaximumFileCount-1 down by one, which frees the
        /// top number for the current file.
        /// </summary>
        protected void MoveFiles()
        {		
            // With a limit of 2, deleting app_1 is enough, because the loop below would have no
            // iterations.
            if(m_refTextFileSinkConfig.MaximumFileCount == 2)
            {
                File.Delete(m_strFirstArchivePath);
                return;
            }
            File.Delete(m_strFirstArchivePath);

            string strPath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + "_" + "{0}" + Const_FileExtension;
                   
            int m = 0;
            // A missing archive in the sequence only skips that one rename.
            for(int i=2; i <= m_refTextFileSinkConfig.MaximumFileCount-1 ; i++ )
            {
                m = i - 1;
                try
                {
                    File.Move(string.Format(strPath, i.ToString()), string.Format(strPath, m.ToString()));
                }
                catch (Exception)
                {
                    // Just skip in case of exception
                }
            }
        }

        #region ILogSink
        /// <summary>
        /// Warning: This is an extremely performance critical method !!!
        /// This is the interface mechanisms for logging for a LogManage.
        /// </summary>
        /// <param name="logObject"></param>
        public void Write(ILogObject logObject)
        {
            // Any failure while writing is swallowed so that logging never throws into the caller.
            try
            {
                DoWrite(logObject);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Warning: This is an extremely performance critical method !!!
        /// This is the interface mechanisms for logging for a LogManage.
        /// </summary>
        /// <param name="arrlogObject"></param>
        public void Write(ILogObject [] arrlogObject)
        {
            try
            {
                DoWrite(arrlogObject);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Is not valid for this sink.
        /// </summary>
        /// <param name="arrlogObjectStream"></param>
        public void Write(byte [] arrlogObjectStream)
        {
            // Not valid for this sink
        }

        public LogType LogType { get { return LogType.TextFilePool; } }
        #endregion ILogSink

        /// <summary>
        /// Static helper that deletes prefix.txt and every prefix_N.txt in path, where N is a plain
        /// integer. Files whose deletion fails are skipped.
        /// </summary>
        public static void DeleteLogFiles(string path, string prefixname)
        {
            try 
            {
                // Directory.Exists is checked first and is false for an empty path, so Length is
                // only read on a path that exists.
                if(Directory.Exists(path) && path.Length > 0)
                {
                    string [] arrFiles = Directory.GetFiles(path, prefixname + "*" + Const_FileExtension);
                    for(int i=0; i < arrFiles.Length; i++)
                    {
                        try
                        {
                            string oneFile = arrFiles[i];
                            string fileName = Path.GetFileNameWithoutExtension(oneFile);
                            if(fileName == prefixname)
                            {
                                File.Delete(arrFiles[i]);
                            }
                            else
                            {
                                // The "*" match can return names like prefixOld.txt; only a suffix
                                // starting with "_" is considered further.
                                string test = fileName.Substring(prefixname.Length);
                                if (test.StartsWith("_"))
                                {
                                    test = test.Substring(1);
                                    // A non-numeric suffix makes Convert.ToInt32 throw, so that
                                    // file is skipped. The round-trip check deletes "_7" but keeps
                                    // "_07", because "7" differs from "07".
                                    int nTest = Convert.ToInt32(test);
                                    if (test == nTest.ToString())
                                    {
                                        File.Delete(arrFiles[i]);
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                            // Just skip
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
