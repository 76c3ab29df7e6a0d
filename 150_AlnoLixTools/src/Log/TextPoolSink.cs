/*
 * Appends formatted log entries to a size-limited text file and rolls full files into numbered
 * archives in the same folder. Entries may first be held in a static cache shared by every
 * instance in the process. The cache is written out once fifty entries are buffered and another
 * arrives. Across processes, writers take a byte-range lock on a companion .sync file before
 * appending, while the static m_TextLock guards the cache.
 */
using System;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using AlnoLix.LogAPI;
using QuateTo.Tools;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Tools.Configuration;
using System.Text;

namespace AlnoLix.Tools.Log
{
	public class TextPoolSink : ILogSink
	{
		private const string Const_RegistryPath = @"Software\TORVODEX AG\DecisionWare Common Object Store";
		/// <summary>
		/// Name of the registry value read in the constructor; a stored integer 0 turns the text
		/// cache off.
		/// </summary>
		private const string Const_TextProtocolCache = "TextProtocolCache";

		/// <summary>
		/// Static, so it covers every sink in the process. The constructor, the unhandled-exception
		/// handler and the finalizer only switch it off, and Flush restores whatever it was before
		/// its own write.
		/// </summary>
		static bool m_UseTextCache = true;

		public const string Const_FileExtension = ".txt";
		public const string Const_SyncFileExtension = ".sync";

		private const int Const_MaxTextCacheSize = 50;
		static string[] m_TextCache = new string[Const_MaxTextCacheSize];

		static int m_TextCacheSize = 0;

		private TextFileSink m_refTextFileSinkConfig;

		private string m_strSyncFilePath;
		private string m_strCurrentFilePath;
		private string m_strFirstArchivePath;

		private bool m_LogUsed;

		///<summary> Single-Threaded Lock-Object for critical region</summary>
		static readonly object m_TextLock = new object();

		/// <summary> Normales Ctor </summary>
		/// <param name="textFileSinkConfig"></param>
		public TextPoolSink(TextFileSink textFileSinkConfig) : base()
		{
			m_refTextFileSinkConfig = textFileSinkConfig;

			// For folder logs and name app these are logs\app.sync, logs\app.txt and
			// logs\app_1.txt, the lowest-numbered archive.
			m_strSyncFilePath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + Const_SyncFileExtension;
			m_strCurrentFilePath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + Const_FileExtension;
			m_strFirstArchivePath = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + "_1" + Const_FileExtension;

			AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(UnhandledExceptionHandler);

			try
			{
				RegistryKey rootKey = Registry.CurrentUser.OpenSubKey (Const_RegistryPath, true);
				
				try
				{
					if(rootKey != null)
					{
						object val = rootKey.GetValue(Const_TextProtocolCache);
						if(val != null)
						{
							// The value must be stored as a 32-bit integer; any other type makes
							// the cast throw, the outer catch ignores it and caching stays as it
							// was.
							int valInt = (int)val;
							if(valInt == 0)
							{
								m_UseTextCache = false;
							}
						}
						rootKey.Close ();
					}
				}
				finally
				{
					if (rootKey != null)
						((IDisposable) rootKey).Dispose();
				}
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Turns caching off before and after writing the exception through LOG. Later writes from
		/// this process then go to disk at once, and any entries still cached are written ahead of
		/// the next one.
		/// </summary>
		static private void UnhandledExceptionHandler(object sender, UnhandledExceptionEventArgs e)
		{

			bool _lockTaken = false;
			try
			{
				Monitor.Enter(m_TextLock, ref _lockTaken);
				m_UseTextCache = false;
			}
			finally
			{
				if (_lockTaken) Monitor.Exit(m_TextLock);
			}

			if (e.ExceptionObject != null)
				LOG.WriteCriticalError((Exception) e.ExceptionObject, "unhandled exception");
			else
				LOG.WriteCriticalError("unhandled exception");

			
			_lockTaken = false;
			try
			{
				Monitor.Enter(m_TextLock, ref _lockTaken);
				m_UseTextCache = false;
			}
			finally
			{
				if (_lockTaken) Monitor.Exit(m_TextLock);
			}
		}
		/// <summary>
		/// Turns caching off and, if this instance ever wrote, writes a shutdown entry with ID 150
		/// using force. It retries for the sync lock and writes anyway after 1000 failures,
		/// together with any entries still cached.
		/// </summary>
		~TextPoolSink()
		{
			LogObject logObjectNewSession;

			bool _lockTaken = false;
			try
			{
				Monitor.Enter(m_TextLock, ref _lockTaken);
				m_UseTextCache = false;
			}
			finally
			{
				if (_lockTaken) Monitor.Exit(m_TextLock);
			}

			if(m_LogUsed)
			{
				logObjectNewSession = new LogObject(LogRouter.Singleton.MachineName, 
					LogRouter.Singleton.UserName, 150, false, LogLevelType.Configuration, "Log shutdown");
				WriteToCurrentFile(logObjectNewSession.ToString(), true);			
				logObjectNewSession = null;
			}
		}

		/// <summary>Flush the text cache to the current logfile</summary>
		/// <returns></returns>
		public bool Flush()
		{
			bool successful = true;

			bool _lockTaken = false;
			try
			{
				Monitor.Enter(m_TextLock, ref _lockTaken);
				if(m_TextCacheSize > 0)
				{
					string text = string.Empty;
					StringBuilder stringBuilder = new StringBuilder();

					for(int i=0;i<m_TextCacheSize;i++)
					{
						stringBuilder.Append(m_TextCache[i]);
						m_TextCache[i] = null;
					}

					stringBuilder.Append(text);


					m_TextCacheSize = 0;

					// Caching is switched off for the call so the joined text goes to the file
					// instead of back into the cache; the monitor is reentrant, so
					// WriteToCurrentFile can take m_TextLock again here.
					bool useTextCache = m_UseTextCache;
					m_UseTextCache = false;
					
					WriteToCurrentFile(stringBuilder.ToString(), false);
					
					m_UseTextCache = useTextCache;
				}
				
			
				// If the sync lock was busy, the text went back into the cache and the result is
				// false.
				successful = m_TextCacheSize == 0;
				
			}
			finally
			{
				if (_lockTaken) Monitor.Exit(m_TextLock);
			}

			return successful;
		}

		/// <summary> Schreiben von Logeinträgen </summary>
		/// <param name="arrlogObject">Logeinträge</param>
		protected void DoWrite (ILogObject[] arrlogObject)
		{
			if(arrlogObject != null)
			{
				try
				{
					// Joining the batch gives one file append, so its entries stay adjacent; a
					// null element throws inside the try and nothing from the batch is written.
					StringBuilder stringBuilder = new StringBuilder();
					for(int i=0;i<arrlogObject.Length;i++)
					{
						stringBuilder.Append(arrlogObject[i].ToString());
					}
					string text = stringBuilder.ToString();

					WriteToCurrentFile(text, false);
				}
				catch(Exception)
				{
				} 
			}
		}

		protected void DoWrite (ILogObject logObject)
		{
			if(logObject != null)
			{
				try
				{
					string text = logObject.ToString();

					WriteToCurrentFile(text, false);
				}
				catch(Exception)
				{
				}
			}
		}

		/// <summary>Creates an empty file as a current one if current-file does not exists</summary>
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

		/// <summary>Gibt die Größe des Logfiles zurück</summary>
		/// <returns></returns>
		protected long GetCurrentFileSize()
		{
			FileInfo fi;

			try
			{
				fi = new FileInfo(m_strCurrentFilePath);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			
			return fi.Length;
		}

		protected void WriteToCurrentFile(string text, bool force)
		{
			lock(m_TextLock)
			{
				// With caching on, the text is only stored, and text becomes null so nothing
				// reaches disk. A full cache is instead emptied, and its fifty entries plus this
				// text are written in one go.
				if(m_UseTextCache)
				{
					if(m_TextCacheSize == Const_MaxTextCacheSize)
					{

						StringBuilder stringBuilder = new StringBuilder();
						for(int i=0;i<Const_MaxTextCacheSize;i++)
						{
							stringBuilder.Append(m_TextCache[i]);
							m_TextCache[i] = null;
						}
						stringBuilder.Append(text);
						m_TextCacheSize = 0;
						text = stringBuilder.ToString(); 
					}
					else
					{
						m_TextCache[m_TextCacheSize] = text;
						m_TextCacheSize++;
						text = null;
					}
				}
				else if(m_TextCacheSize > 0)
				{
					// With caching off, leftovers from the cache are written ahead of the new text
					// so the original order is kept.
					StringBuilder stringBuilder = new StringBuilder();
					for(int i=0;i<m_TextCacheSize;i++)
					{
						stringBuilder.Append(m_TextCache[i]);
						m_TextCache[i] = null;
					}
					stringBuilder.Append(text);
					m_TextCacheSize = 0;
					text = stringBuilder.ToString();
					stringBuilder = null;
				}
			}
			
			if(text != null)
			{
				try
				{
					// Shared read/write access lets every process open the sync file; the byte
					// lock on it, not the open handle, keeps writers apart.
					using(FileStream syncFileStream = new FileStream(m_strSyncFilePath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite))
					{
						if(syncFileStream.Length <= 0) syncFileStream.WriteByte(0);//empty file cause an excetion, when lock is called

						bool loop = false;
						bool locked = false;
						int loopCounter = 0;
						int maxLoopCounter = 1000;
						do
						{
							loopCounter++;

							try
							{
								// Every writer locks the same range, bytes 0 to 99, so only one
								// process appends at a time.
								syncFileStream.Lock(0, 100);
								locked = true;
								loop = true;
							}
							catch(IOException)
							{
								// Without force the first failure ends the loop, and the text
								// returns to the cache (or joins the last slot when full) for a
								// later write. With force it retries up to 1000 times, sleeping 0
								// to 99 ms between tries.
								if(!force)
								{
									lock(m_TextLock)
									{
										if(m_TextCacheSize < Const_MaxTextCacheSize)
										{
											m_TextCache[m_TextCacheSize] = text;
											m_TextCacheSize++;
										}
										else
										{
											m_TextCache[Const_MaxTextCacheSize - 1] += text;
										}
									}
									loop = true;
								}
								else
								{
									loop = false;
									Thread.Sleep(new Random().Next(100));
								}
							}
					
						}while(!loop && loopCounter < maxLoopCounter);


						if(locked)
						{
							WriteToCurrentFile(text);

							try
							{
								syncFileStream.Unlock(0, 100);
							}
							catch (Exception)
							{}
						}
						else
						{
							
							// After 1000 failed attempts a forced write still goes to the file,
							// without the lock.
							if(force && loopCounter >= maxLoopCounter)
							{
								try
								{
									WriteToCurrentFile(text);
								}
								catch
								{}
							}
						}
					}
				}
				catch(Exception)
				{
				}
			}
		}
		/// <summary>
		/// Ensures the current file exists, rolls it over when its size plus the text length would
		/// pass MaximumFileSize megabytes, then appends. Length counts characters, not encoded
		/// bytes; with MaximumFileSize 2 the limit is 2,097,152.
		/// </summary>
		private void WriteToCurrentFile(string text)
		{
			if(text != null)
			{
				try
				{
					// GetCurrentFileSize reads FileInfo.Length, which throws for a missing file.
					CreateEmptyCurrent();
					if(GetCurrentFileSize() + text.Length > m_refTextFileSinkConfig.MaximumFileSize * 1024 * 1024)
					{
						MakeRoom();
					}

					try
					{
						using(StreamWriter streamWriter = File.AppendText(m_strCurrentFilePath))
						{
							try
							{
								streamWriter.Write(text);
								streamWriter.Flush();
							}
							finally
							{
								streamWriter.Close();
							}
						}
					}
					catch(Exception)
					{
					}
				}
				catch(Exception)
				{
				}
			}
		}

		/// <summary>Archiviert bestehende Logdateien (soweit konfiguriert) und erstellt neue leere current.log</summary>
		protected void MakeRoom()
		{
			// RemoveFiles first cuts an over-full set down to the limit, which then also triggers
			// MoveFiles. MoveFiles drops the oldest archive, leaving room for the current file to
			// become the newest.
			if(GetFileCount() > m_refTextFileSinkConfig.MaximumFileCount)
			{
				RemoveFiles();
			}
			if (GetFileCount() == m_refTextFileSinkConfig.MaximumFileCount)
			{
				// move archived files
				MoveFiles();
			}

			//Move current file to archived file
			MoveCurrentToNewFile();
		}

		/// <summary>Returns the numbers of log files in an log folder</summary>
		/// <returns></returns>
		protected int GetFileCount()
		{
			// Each file named exactly FileName adds one, and a numeric suffix n raises the count
			// to at least n+1, so gaps count too. For example, app.txt, app_1.txt and app_3.txt,
			// listed in that order, give 1, 2, then 4. Other names matching the pattern are
			// ignored.
			DirectoryInfo directory  = new DirectoryInfo(m_refTextFileSinkConfig.FileFolder);
			FileInfo[] files = directory.GetFiles(m_refTextFileSinkConfig.FileName + "*" + Const_FileExtension);

			int fileCount = 0;

			for(int i=0 ; i < files.Length ; i++)
			{
				string fileName = files[i].Name;
				fileName = Path.GetFileNameWithoutExtension(fileName);

				if(fileName == m_refTextFileSinkConfig.FileName)
				{
					fileCount ++;
				}
				else if(fileName.StartsWith(m_refTextFileSinkConfig.FileName + "_"))
				{
					string fileNumberStr = fileName.Substring(m_refTextFileSinkConfig.FileName.Length + 1);
					if(DWConvertion.IsNumeric(fileNumberStr))
					{
						int fileNumberInt = Convert.ToInt32(fileNumberStr);
						if(fileNumberInt >= fileCount)
						{
							fileCount = fileNumberInt + 1;
						}
					}
				}
					
			}

			return fileCount;
		}

		/// <summary>Benennt die current.log in eine archivierte um</summary>
		/// <returns></returns>
		protected void MoveCurrentToNewFile()
		{
			// Numbered with GetFileCount while the current file still exists: app.txt with app_1
			// to app_3 gives 4, so the file becomes app_4.txt.
			string archFile = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName + "_" + GetFileCount().ToString() + Const_FileExtension;
			File.Move(m_strCurrentFilePath, archFile);
		}

		/// <summary>Löscht ältere Logfiles (soweit konfiguriert) </summary>
		/// <returns></returns>
		protected void RemoveFiles()
		{
			// fileCount is the highest archive number and maximumFileCount the number of archives
			// allowed. Example: limit 3 with app_1 to app_5 gives 5 and 2, so archives 1 to 3 are
			// deleted and 4 and 5 become 1 and 2.
			int fileCount = GetFileCount() - 1;
			int maximumFileCount = m_refTextFileSinkConfig.MaximumFileCount - 1;

			string tempStr = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName +  "_{0}" + Const_FileExtension;

			for (int i = 1; i < fileCount - maximumFileCount + 1 ; i++)
			{
				File.Delete(string.Format(tempStr, i.ToString()));
			}
			int j = 0;
			for (int i = fileCount - maximumFileCount + 1; i <= fileCount; i++)
			{
				j ++;
				File.Move(string.Format(tempStr, i.ToString()), string.Format(tempStr, j.ToString()));		
			}
		}

		/// <summary>Verschiebt Logfiles um ein Logfile zur Seite, das älteste Logfile wird gelöscht  </summary>
		/// <returns></returns>
		protected void MoveFiles()
		{
			// Das "erste" Archiv-File löschen
			if(m_refTextFileSinkConfig.MaximumFileCount == 2)
			{
				File.Delete(m_strFirstArchivePath);				
				return;
			}
			
			File.Delete(m_strFirstArchivePath);
			
			// Alle Archiv-Files um eins nach hinten rücken
			
			string tempStr = m_refTextFileSinkConfig.FileFolder + Path.DirectorySeparatorChar + m_refTextFileSinkConfig.FileName +  "_{0}" + Const_FileExtension;

			// With limit 4 and app_1 to app_3, app_1 is deleted and app_2 and app_3 become app_1
			// and app_2, leaving app_3 for the current file; a failed rename is ignored.
			int source = 0 , dest = 0;

			for (int i = 2; i <= m_refTextFileSinkConfig.MaximumFileCount - 1; i++)
			{

				source = i;
				
				dest = i-1;
				
				try
				{
					File.Move(string.Format(tempStr, source.ToString()), string.Format(tempStr, dest.ToString()));
				}
				catch(Exception)
				{
				}
			}
		}

		#region ILogSink Members

		public void Write(ILogObject logObject)
		{
			try
			{
				// m_LogUsed tells the finalizer to write its shutdown entry; exceptions are
				// swallowed so a logging failure does not reach the caller.
				m_LogUsed = true;
				DoWrite(logObject);
			}
			catch(Exception)
			{
			}
		}

		public void Write(ILogObject[] arrlogObject)
		{
			try
			{
				m_LogUsed = true;
				DoWrite(arrlogObject);
			}
			catch(Exception)
			{
			}
		}

		public void Write(byte[] arrlogObjectStream)
		{
		}
		#endregion

		public LogType LogType
		{
			get
			{
				return LogType.Text;
			}
		}

		/// <summary>
		/// Deletes the file named exactly prefixname plus archives whose suffix after an underscore
		/// is a plain integer. A suffix such as _01 fails the round-trip check and is kept, and a
		/// non-numeric one throws in the per-file try and is skipped.
		/// </summary>
		public static void DeleteLogFiles(string path, string prefixname)
		{
			try
			{
				if(Directory.Exists(path) && (path.Length > 0))
				{
					string[] files = Directory.GetFiles(path, prefixname + "*" + Const_FileExtension);

					for(int i=0;i<files.Length;i++)
					{
						try
						{
							string fileName = files[i];
							fileName = Path.GetFileNameWithoutExtension(fileName);

							// delete log file
							if(fileName == prefixname)
							{
								File.Delete(files[i]);
							}
							else
							{
								// delete archive file
								string fileId = fileName.Substring(prefixname.Length);
								if(fileId.StartsWith("_"))
								{
									fileId = fileId.Substring(1);
									int num = Convert.ToInt32(fileId);
									if(fileId == num.ToString())
									{
										File.Delete(files[i]);
									}
								}
							}
						}
						catch(Exception)
						{
						}
					}
				}
			}
			catch(Exception)
			{
			}
		}
	}
}
