/*
 * Builds plain-text reports about the machine environment, a process with its threads and modules,
 * and an exception chain, then packs them into a ZIP archive together with a crash dump, extra
 * files and named text contents. Each text builder returns a string and catches its own failures
 * by appending an error marker, so a partial report still comes back instead of an exception.
 * CreateDumpZipfile first chooses an output file name, then writes entries in a fixed order:
 * setting info, the minidump, environment, the optional exception and process text, each listed
 * file, then each named content. Any failure during that sequence deletes the partly written
 * archive and returns null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Diagnostics;
using System.Collections;

namespace ZalneZa.Common.UserInterface.CrashDump
{
    /// <summary>
    /// Small class to write process information as text
    /// </summary>
    internal class DumpHelper
    {
        #region file name constants
        /// <summary>
        /// Used at the path-less, prefix-less branch as the argument to Path.ChangeExtension, which
        /// adds a leading period, so a temporary name like tmp1A2B.tmp becomes
        /// tmp1A2B.ErrorReport.zip.
        /// </summary>
        public const string ZipFileName = "ErrorReport.zip";
        public const string ZipExtension = ".zip";
        internal const string EnvironmentFileName = "Environment.txt";
        internal const string ProcessDescriptionFileName = "Process.txt";
        internal const string EnvironmentInfoFileName = "Info.txt";
        internal const string ExceptionFileName = "Exception.txt";
        #endregion

        /// <summary>
        /// Chunk size in bytes for copying the dump file and attached files into the archive, so
        /// large files are never read into memory at once.
        /// </summary>
        internal const int BufferSize = 16384;

        #region constructor
        /// <summary>
        /// Private so the type is used only through its static members.
        /// </summary>
        private DumpHelper()
		{
			// no public instance constructor
		}
		#endregion

		#region Get Information text

		/// <summary>
		/// Retrieve Environment info as text
		/// </summary>
		/// <returns></returns>
		public static string GetEnvironmentInfo()
		{
			// The header line is appended before the try block, so it appears even when every
			// later lookup fails.
			StringBuilder environmentInfo = new StringBuilder();
			environmentInfo.Append(String.Format("Environment:\r\n"));
			// A single try covers all lookups; if one throws partway, the lines already appended
			// stay and the error marker follows them.
			try
			{
                environmentInfo.Append(String.Format("Machine Name:              {0}\r\n", Environment.MachineName));
                environmentInfo.Append(String.Format("Operation System:          {0}\r\n", Environment.OSVersion));
                environmentInfo.Append(String.Format("CLR Version:               {0}\r\n", Environment.Version));
                environmentInfo.Append(String.Format("User Name:                 {0}\r\n", Environment.UserName));
                environmentInfo.Append("\r\n");
                environmentInfo.Append(String.Format("Environment Variables:\r\n"));
                // Each variable is written as an indented "name: value" line.
                foreach (DictionaryEntry entry in Environment.GetEnvironmentVariables())
                {
                    environmentInfo.Append(String.Format("  {0}: {1}\r\n", entry.Key, entry.Value));
                }
			}
			catch (System.Exception)
			{
				environmentInfo.Append("<error during retrieving environment information>\r\n");
			}
			return environmentInfo.ToString();
		}
        #endregion

        #region Get Process text

        /// <summary>
		/// Retrieve process information as text
		/// </summary>
		/// <returns></returns>
		public static string GetProcessInfo(Process process)
		{
			// A null process yields an empty string rather than an error marker.
			StringBuilder processInfo = new StringBuilder();
			if (process != null)
			{
				try
				{
                    processInfo.Append(String.Format("Process Name:              {0}\r\n", process.ProcessName));
                    // Reading MainModule or StartTime can throw for a process this code may not
                    // inspect; the catch then keeps the lines written so far and appends the
                    // marker.
                    processInfo.Append(String.Format("Main Module Name:          {0}\r\n", process.MainModule.ModuleName));
                    processInfo.Append(String.Format("Start Time:                {0}\r\n", process.StartTime.ToString()));
                    processInfo.Append(String.Format("User Processor Time:       {0}\r\n", process.UserProcessorTime.ToString()));
                    processInfo.Append(String.Format("Privileged Processor Time: {0}\r\n", process.PrivilegedProcessorTime.ToString()));
                    string priorityText = string.Empty;
                    // Only 8, 13 and 24 get their own labels; every other base priority value, for
                    // example 6 or 10, is reported as Idle.
                    switch (process.BasePriority)
                    {
                        case 8:
                            priorityText = "Normal";
                            break;
                        case 13:
                            priorityText = "High";
                            break;
                        case 24:
                            priorityText = "Real Time";
                            break;
                        default:
                            priorityText = "Idle";
                            break;
                    }
                    processInfo.Append(String.Format("Base Priority:             {0}\r\n", priorityText));
                    processInfo.Append(String.Format("Working Set:               {0}\r\n", process.WorkingSet64.ToString()));
                    processInfo.Append(String.Format("Maximum Working Set:       {0}\r\n", process.MaxWorkingSet.ToString()));
                    processInfo.Append(String.Format("Mininum Working Set:       {0}\r\n", process.MinWorkingSet.ToString()));
                    processInfo.Append(String.Format("Nonpaged System MemorySize:{0}\r\n", process.NonpagedSystemMemorySize64.ToString()));
                    processInfo.Append(String.Format("Paged Memory Size:         {0}\r\n", process.PagedMemorySize64.ToString()));
                    processInfo.Append(String.Format("Paged System Memory Size:  {0}\r\n", process.PagedSystemMemorySize64.ToString()));
                    processInfo.Append(String.Format("Peak Paged Memory Size:    {0}\r\n", process.PeakPagedMemorySize64.ToString()));
                    processInfo.Append(String.Format("Peak Virtual Memory Size:  {0}\r\n", process.PeakVirtualMemorySize64.ToString()));
                    processInfo.Append(String.Format("Private Memory Size:       {0}\r\n", process.PrivateMemorySize64.ToString()));
                    processInfo.Append(String.Format("Peak Working Set:          {0}\r\n", process.PeakWorkingSet64.ToString()));
                    processInfo.Append(String.Format("Virtual Memory Size:       {0}\r\n", process.VirtualMemorySize64.ToString()));
                    processInfo.Append("\r\n");

                    // The thread and module lists have their own try blocks, so a failure inside
                    // them appends their own marker and does not trigger the outer one.
                    processInfo.Append(GetThreadList(process));
                    processInfo.Append(GetModuleList(process));
				}
				catch (System.Exception)
				{
					processInfo.Append("<error during retrieving process information>\r\n");
				}
			}
			return processInfo.ToString();
		}

        /// <summary>
        /// Retrieve process thread information as text
        /// </summary>
        /// <returns></returns>
        public static string GetThreadList(Process process)
        {
            StringBuilder processInfo = new StringBuilder();
            if (process != null)
            {
                try
                {
                    // The count line comes first, then one blank-line-separated block per thread.
                    processInfo.Append(String.Format("Number of process threads: {0} \r\n", process.Threads.Count.ToString()));
                    foreach (ProcessThread thread in process.Threads)
                    {
                        processInfo.Append("\r\n");
                        processInfo.Append(String.Format("ID:                        {0}\r\n", thread.Id.ToString()));
                        processInfo.Append(String.Format("Thread State:              {0}\r\n", thread.ThreadState.ToString()));
                        // WaitReason is read only for waiting threads because ProcessThread throws
                        // InvalidOperationException when the thread is not in the Wait state.
                        if (thread.ThreadState == ThreadState.Wait)
                        {
                            processInfo.Append(String.Format("Wait Reason:               {0}\r\n", thread.WaitReason.ToString()));
                        }
                        processInfo.Append(String.Format("Current Priority:          {0}\r\n", thread.CurrentPriority.ToString()));
                        processInfo.Append(String.Format("Priority Level:            {0}\r\n", thread.PriorityLevel.ToString()));
                        processInfo.Append(String.Format("Start Time:                {0}\r\n", thread.StartTime.ToString()));
                        processInfo.Append("\r\n");
                    }
                }
                catch (System.Exception)
                {
                    processInfo.Append("<error during retrieving process thread information>\r\n");
                }
            }
            return processInfo.ToString();
        }

        /// <summary>
        /// Retrieve process module information as text
        /// </summary>
        /// <returns></returns>
        public static string GetModuleList(Process process)
        {
            StringBuilder processInfo = new StringBuilder();
            if (process != null)
            {
                try
                {
                    // Same layout as the thread list: a count line, then one block per module.
                    processInfo.Append(String.Format("Number of process modules: {0} \r\n", process.Modules.Count.ToString()));
                    foreach (ProcessModule module in process.Modules)
                    {
                        processInfo.Append("\r\n");
                        // FileVersionInfo.ToString supplies a multi-line summary of the module's
                        // file version data, followed by the address and size lines below.
                        processInfo.Append(module.FileVersionInfo.ToString());
                        // The base address is printed as a decimal 64-bit integer, not in hex.
                        processInfo.Append(String.Format("Base Address:     {0}\r\n", module.BaseAddress.ToInt64().ToString()));
                        processInfo.Append(String.Format("Memory Size:      {0}\r\n", module.ModuleMemorySize.ToString()));
                        processInfo.Append("\r\n");
                    }
                }
                catch (System.Exception)
                {
                    processInfo.Append("<error during retrieving process module information>\r\n");
                }
            }
            return processInfo.ToString();
        }

        #endregion

        #region Get Exception text

        /// <summary>
        /// Retrieve exception information as text
        /// </summary>
        /// <returns></returns>
        public static string GetExceptionDump(Exception exception)
        {
            StringBuilder exceptionInfo = new StringBuilder();
            // A null exception yields an empty string, so callers can pass it unchecked.
            if (exception != null)
            {
                exceptionInfo.Append(String.Format("Exception: {0}\r\n", exception.Message));
                exceptionInfo.Append("\r\n");
                if (exception.StackTrace != null)
                {
                    // Normalizing CRLF to LF before splitting gives one array element per frame;
                    // for "a\r\nb" the output is "  Stack 00 - a" and "  Stack 01 - b".
                    string[] arrStack = exception.StackTrace.Replace("\r\n", "\n").Split('\n');
                    for (int j = 0; j < arrStack.GetLength(0); j++)
                    {
                        // The "00" format pads indexes to two digits; the hundredth frame and
                        // beyond print three digits.
                        exceptionInfo.Append(String.Format("  Stack {0} - {1}\r\n", j.ToString("00"), arrStack[j]));
                    }
                }
                exceptionInfo.Append("\r\n");
                // Inner exceptions are numbered from 1 while walking the InnerException chain
                // until it reaches null, each getting the same message and stack layout as the
                // outer one.
                int i = 1;
                for (Exception currentException = exception.InnerException; currentException != null; currentException = currentException.InnerException)
                {
                    exceptionInfo.Append(String.Format("Inner Exception {0}: {1}\r\n", i.ToString(), currentException.Message));
                    exceptionInfo.Append("\r\n");
                    if (currentException.StackTrace != null)
                    {
                        string[] arrStack = currentException.StackTrace.Replace("\r\n", "\n").Split('\n');
                        for (int j = 0; j < arrStack.GetLength(0); j++)
                        {
                            exceptionInfo.Append(String.Format("  Stack {0} - {1}\r\n", j.ToString("00"), arrStack[j]));
                        }
                    }
                    exceptionInfo.Append("\r\n");
                    i++;
                }
                exceptionInfo.Append("\r\n");
                exceptionInfo.Append("\r\n");
                // StackTrace(true) captures the call stack of the thread running this method, with
                // file and line data where available, not the stack at the point where the
                // exception was thrown.
                string[] st = new StackTrace(true).ToString().Replace("\r\n", "\n").Split('\n');
                for (int k = 0; k < st.GetLength(0); k++)
                {
                    exceptionInfo.Append(String.Format("Callstack {0} - {1}\r\n", k.ToString("00"), st[k]));
                }
                exceptionInfo.Append("\r\n");
            }
            return exceptionInfo.ToString();
        }

	    #endregion

		#region Create Zip-file

		/// <summary>
		/// Create ZIP-file
		/// </summary>
		/// <param name="setting"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string CreateDumpZipfile(CrashDumpSetting setting, string path)
		{
			// Passing a null prefix selects the temporary-file naming branches below.
			return CreateDumpZipfile(setting, path, null);
		}

        /// <summary>
        /// Create ZIP-file with a specific path and dump file name start
        /// </summary>
        /// <param name="setting"></param>
        /// <param name="path"></param>
        /// <param name="dumpFileNameStart"></param>
        /// <returns></returns>
        public static string CreateDumpZipfile(CrashDumpSetting setting, string path, string dumpFileNameStart)
        {
			// create ZIP-file to return
			string zipFileName = string.Empty;
			try
			{
				// Four naming cases follow from whether a directory and a file name prefix were
				// given; a null or empty path means the system temporary directory is used.
				if ((path == null) || (path.Length <= 0))
				{
					// no directory specified
                    if (dumpFileNameStart == null)
                    {
                        // create a file with an unique name in the 
                        // temporary directory of the system (user specific)
					    string temporaryFileName = Path.GetTempFileName();
					    // ChangeExtension only rewrites the returned name string; the archive
					    // itself is created later by the FileStream below.
					    zipFileName = Path.ChangeExtension(temporaryFileName, ZipFileName);
                    }
                    else
                    {
                        // create upload dir
						string upLoadDirectory = Path.GetTempPath();
						// A trailing separator is ensured so that plain string concatenation below
						// forms a valid path.
						if (!upLoadDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
						{
							upLoadDirectory += Path.DirectorySeparatorChar;
						}
                        // Tries prefix1.zip, prefix2.zip and so on up to prefix99998.zip, and the
                        // first name not on disk wins; with prefix "Crash" and Crash1.zip and
                        // Crash2.zip present, Crash3.zip is chosen.
                        for (int i = 1; i < 99999; i++)
                        {
                            // If every candidate exists, zipFileName stays empty, the FileStream
                            // constructor then throws, and the catch returns null without trying
                            // to delete anything.
                            string tempZipFileName = upLoadDirectory + dumpFileNameStart + i.ToString() + DumpHelper.ZipExtension;
                            if (!File.Exists(tempZipFileName))
                            {
                                zipFileName = tempZipFileName;
                                break;
                            }
                        }
                    }
				}
				else
				{
					//  a directory was specifird
					if (!Directory.Exists(path))
					{
						// create directory if it does not exist
						Directory.CreateDirectory(path);
					}
					// The caller's path is copied so the separator can be appended without
					// changing the parameter.
					string directory = path;
					if (!directory.EndsWith(Path.DirectorySeparatorChar.ToString()))
					{
						directory += Path.DirectorySeparatorChar;
					}
					if (dumpFileNameStart == null)
                    {
                        // no dump file name start was specified 
						zipFileName = directory;

						// create a file with an unique name in the specified directory
						zipFileName += Path.GetFileNameWithoutExtension(Path.GetTempFileName());
						// Only the base name of a fresh temporary file is reused, combined with
						// the given directory, to obtain a name unlikely to clash there.
						zipFileName += DumpHelper.ZipExtension;
					}
					else
					{
                        // a dump file name start was specified
                        // create a unique file name
                        for (int i = 1; i < 99999; i++)
                        {
                            // Same numbered search as the temporary-directory branch, but inside
                            // the given directory.
                            string tempZipFileName = directory + dumpFileNameStart + i.ToString() + DumpHelper.ZipExtension;
                            if (!File.Exists(tempZipFileName))
                            {
                                zipFileName = tempZipFileName;
                                break;
                            }
                        }
					}
				}
				// FileMode.Create overwrites a file of that name if one already exists.
				using (FileStream zipFile = new FileStream(zipFileName, FileMode.Create))
				{
					// The ZIP stream wraps the file stream; SetLevel takes a compression level on
					// the 0 to 9 scale.
					using (ZipOutputStream zipStream = new ZipOutputStream(zipFile))
					{
						// compress files
						zipStream.SetLevel(6);
						// The entry and buffer variables are reused for every entry written below.
						ZipEntry entry = null;
						byte[] currentFileContent = null;

						// create zip-entry for setting information
						entry = new ZipEntry(DumpHelper.EnvironmentInfoFileName);
						zipStream.PutNextEntry(entry);
						// ASCII encoding replaces any character outside the ASCII range with a
						// question mark, which applies to every text entry in the archive.
						currentFileContent = System.Text.Encoding.ASCII.GetBytes(setting.Info());
						zipStream.Write(currentFileContent, 0, currentFileContent.Length);

						// create zip entry for CrashDump
						entry = new ZipEntry("MINICRASHDUMP.dmp");
						// The minidump entry is always created: its bytes come from CrashDumpFile
						// when that is set, otherwise from the in-memory CrashDump array.
						zipStream.PutNextEntry(entry);
						if (setting.CrashDumpFile != null)
						{
							try
							{
								// FileShare.ReadWrite lets the open succeed even while another
								// handle still has the dump file open for writing.
								using (FileStream dumpFile = new FileStream(setting.CrashDumpFile,
										FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
								{
									currentFileContent = new Byte[BufferSize];
									int bytesRead = dumpFile.Read(currentFileContent, 0, BufferSize);
									// Read returns 0 only at end of file, so the loop copies the
									// whole file chunk by chunk, writing just bytesRead bytes each
									// time.
									while (bytesRead > 0)
									{
										zipStream.Write(currentFileContent, 0, bytesRead);
										bytesRead = dumpFile.Read(currentFileContent, 0, BufferSize);
									}
									dumpFile.Close();
								}
							}
							catch (System.Exception)
							{
								// exception occured
								// ignore means this part of the file is skipped
							}
						}
						else
						{
							// write the crash dump held in memory
							zipStream.Write(setting.CrashDump, 0, setting.CrashDump.Length);
						}

						// create zip-entry for environment information
						entry = new ZipEntry(DumpHelper.EnvironmentFileName);
						zipStream.PutNextEntry(entry);
						// The environment text is regenerated here at archive time rather than
						// taken from the setting.
						currentFileContent = System.Text.Encoding.ASCII.GetBytes(DumpHelper.GetEnvironmentInfo());
						zipStream.Write(currentFileContent, 0, currentFileContent.Length);

						// The exception and process entries are added only when the setting
						// carries them, so archives differ in entry count.
						if (setting.Exception != null)
						{
							// create zip-entry for exception information
							entry = new ZipEntry(DumpHelper.ExceptionFileName);
							zipStream.PutNextEntry(entry);
							currentFileContent = System.Text.Encoding.ASCII.GetBytes(DumpHelper.GetExceptionDump(setting.Exception));
							zipStream.Write(currentFileContent, 0, currentFileContent.Length);
						}

						if (setting.Process != null)
						{
							// create zip-entry for crash process information
                            entry = new ZipEntry(DumpHelper.ProcessDescriptionFileName);
							zipStream.PutNextEntry(entry);
							currentFileContent = System.Text.Encoding.ASCII.GetBytes(DumpHelper.GetProcessInfo(setting.Process));
							zipStream.Write(currentFileContent, 0, currentFileContent.Length);
						}

						// Each attached file is stored under its file name alone, without its
						// directory.
						for (int fileIndex = 0; fileIndex < setting.Files.Count; fileIndex++)
						{
							string fileName = Path.GetFileName(setting.Files[fileIndex]);
							try
							{
								entry = new ZipEntry(fileName);
								zipStream.PutNextEntry(entry);
								using (FileStream fs = new FileStream(setting.Files[fileIndex],
									   FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
								{
									// Same chunked copy as the dump file, also opened with
									// FileShare.ReadWrite.
									currentFileContent = new Byte[BufferSize];
									int bytesRead = fs.Read(currentFileContent, 0, BufferSize);
									while (bytesRead > 0)
									{
										zipStream.Write(currentFileContent, 0, bytesRead);
										bytesRead = fs.Read(currentFileContent, 0, BufferSize);
									}
									fs.Close();
								}
							}
							catch (System.Exception exc)
							{
								// On failure, an entry of the same name holding the exception
								// message is written, so an unreadable file is recorded inside the
								// archive instead of aborting it.
								entry = new ZipEntry(fileName);
								zipStream.PutNextEntry(entry);
								currentFileContent = System.Text.Encoding.ASCII.GetBytes(exc.Message);
								zipStream.Write(currentFileContent, 0, currentFileContent.Length);
							}
						}
						// copy contents from settings
                        foreach (KeyValuePair<string, string> content in setting.Contents)
						{
							// Each key becomes an entry name as given and its value the entry's
							// ASCII text.
							entry = new ZipEntry(content.Key);
							zipStream.PutNextEntry(entry);
                            currentFileContent = System.Text.Encoding.ASCII.GetBytes(content.Value);
							zipStream.Write(currentFileContent, 0, currentFileContent.Length);
						}
						// Finish writes the archive's central directory, without which the file
						// cannot be read as a ZIP.
						zipStream.Finish();
					}
					zipFile.Close();
				}
			}
			catch (System.Exception)
			{
				// zip-file creation error 
				// so delete incomplete file and return empty string
				if (zipFileName.Length > 0)
				{
					// delete file before returning
					try
					{
						// The incomplete archive is removed, and any error while deleting it is
						// ignored.
						File.Delete(zipFileName);
					}
					catch (System.Exception) {}
				}
				// Null signals failure to the caller; on success the full path of the written
				// archive is returned instead.
				zipFileName = null;
			}
			return zipFileName;
		}
        #endregion
    }
}
