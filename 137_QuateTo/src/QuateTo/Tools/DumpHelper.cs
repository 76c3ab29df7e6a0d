/*
 * Builds plain-text diagnostic reports and packs them into a zip archive. The reports cover the
 * machine environment, a process with its threads and modules, and an exception chain; the archive
 * also takes a crash dump, extra files and in-memory text. The environment, process, thread and
 * module builders catch their own exceptions and append a marker line, so the text gathered before
 * the failure is still returned. CreateDumpZipfile first chooses an archive path, then writes
 * entries in a fixed order: info, crash dump, environment, exception, process, listed files,
 * contents. If an exception escapes the naming or writing steps, it deletes the partial archive
 * and returns null; otherwise it returns the archive path.
 */
using System;
using System.Text;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Diagnostics;

using ICSharpCode.SharpZipLib.Zip;
namespace QuateTo.Tools
{
    /// <summary>
    /// Only the private constructor exists, so callers use the static methods and never create an
    /// instance.
    /// </summary>
    public class DumpHelper
    {
        #region constants
        
        /// <summary>
        /// Entry name inside the archive for the text from GetEnvironmentInfo.
        /// </summary>
        internal const string ENVIRONMENT_FILE  = "Environment.txt";
        /// <summary>
        /// Entry name for the text from GetProcessInfo; the entry is written only when the setting
        /// carries a process.
        /// </summary>
        internal const string PROCESS_FILE      = "Process.txt";
        /// <summary>
        /// Passed to Path.ChangeExtension as the new extension, which adds the leading period, so
        /// "tmp1A2.tmp" becomes "tmp1A2.ErrorReport.zip".
        /// </summary>
        public   const string ZIP_NAME          = "ErrorReport.zip";
        /// <summary>
        /// Appended to probed file names such as "Crash1.zip", and to the temp-based name in a
        /// given folder.
        /// </summary>
        public   const string ZIP_EXT           = ".zip";

        /// <summary>
        /// Entry name for the text returned by setting.Info(); it is always the first entry.
        /// </summary>
        internal const string INFO_FILE         = "Info.txt";
        /// <summary>
        /// Entry name for the exception dump; the entry is written only when setting.Exception is
        /// not null.
        /// </summary>
        internal const string EXCEPTION_FILE    = "Exception.txt";
        /// <summary>
        /// Chunk size of 16384 bytes used when copying the crash dump file and listed files into
        /// the archive.
        /// </summary>
        internal const int BUFFER_SIZE          = 16384;
        #endregion
        #region constructor
        /// <summary>
        /// The constructor of DumpHelper
        /// </summary>

        private DumpHelper()
        {
        }
        #endregion
        
        #region public static methods
        /// <summary>
        /// Writes machine name, OS, CLR version and user name, then one indented "key: value" line
        /// per environment variable. The variables appear in the order the dictionary enumerates
        /// them.
        /// </summary>
        public static string GetEnvironmentInfo()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(string.Format("Environment:\r\n"));
            try
            {
                sb.Append(string.Format("Machine Name:              {0}\r\n", Environment.MachineName));
                sb.Append(string.Format("Operation System:          {0}\r\n", Environment.OSVersion.ToString()));
                sb.Append(string.Format("CLR Version:               {0}\r\n", Environment.Version));
                sb.Append(string.Format("User Name:                 {0}\r\n", Environment.UserName));
                sb.Append("\r\n");

                sb.Append(string.Format("Environment Variables:\r\n"));

                foreach (System.Collections.DictionaryEntry var_Item in Environment.GetEnvironmentVariables())
                {
                    sb.Append(string.Format("  {0}: {1}\r\n", var_Item.Key.ToString(), var_Item.Value.ToString()));
                }
            }
            catch (Exception)
            {
                // An exception stops the listing at that point; the lines already appended stay in
                // the result, followed by this marker.
                sb.Append("<error during retrieving environment information>\r\n");
            }

            return sb.ToString();
        }
        /// <summary>
        /// Method GetProcessInfo
        /// </summary>
        public static string GetProcessInfo(Process process)
        {
            // Returns an empty string for a null process; otherwise it adds general data, memory
            // figures, the thread list and the module list, in that order.
            StringBuilder sb = new StringBuilder();

            if (process != null)
            {
                // The first property read that throws ends the report there: the marker is
                // appended after what was already gathered, and the thread and module lists are
                // then skipped.
                try
                {
                    // append process information
                    sb.Append(string.Format("Process Name:              {0}\r\n", process.ProcessName));
                    sb.Append(string.Format("Main Module Name:          {0}\r\n", process.MainModule.ModuleName));
                    sb.Append(string.Format("Start Time:                {0}\r\n", process.StartTime.ToString()));
                    sb.Append(string.Format("User Processor Time:       {0}\r\n", process.UserProcessorTime.ToString()));
                    sb.Append(string.Format("Privileged Processor Time: {0}\r\n", process.PrivilegedProcessorTime.ToString()));

                    string processBasePriority = string.Empty;

                    // Only 4, 8, 13 and 24 have their own names; any other base priority, for
                    // example 6 or 10, is also written as "Idle".
                    switch (process.BasePriority) 
                    {
                        case 4:
                            processBasePriority = "Idle";
                            break;
                        case 8:
                            processBasePriority = "Normal";
                            break;
                        case 13:
                            processBasePriority = "High";
                            break;
                        case 24:
                            processBasePriority = "Real Time";
                            break;
                        default:
                            processBasePriority = "Idle";
                            break;
                    }

                    sb.Append(string.Format("Base Priority:             {0}\r\n", processBasePriority));
                    // The memory figures are raw byte counts written through ToString, with no
                    // unit conversion.
                    sb.Append(string.Format("Working Set:               {0}\r\n", process.WorkingSet64.ToString()));
                    sb.Append(string.Format("Maximum Working Set:       {0}\r\n", process.MaxWorkingSet.ToString()));
                    sb.Append(string.Format("Mininum Working Set:       {0}\r\n", process.MinWorkingSet.ToString()));
                    sb.Append(string.Format("Nonpaged System MemorySize:{0}\r\n", process.NonpagedSystemMemorySize64.ToString()));
                    sb.Append(string.Format("Paged Memory Size:         {0}\r\n", process.PagedMemorySize64.ToString()));
                    sb.Append(string.Format("Paged System Memory Size:  {0}\r\n", process.PagedSystemMemorySize64.ToString()));
                    sb.Append(string.Format("Peak Paged Memory Size:    {0}\r\n", process.PeakPagedMemorySize64.ToString()));
                    sb.Append(string.Format("Peak Virtual Memory Size:  {0}\r\n", process.PeakVirtualMemorySize64.ToString()));
                    sb.Append(string.Format("Private Memory Size:       {0}\r\n", process.PrivateMemorySize64.ToString()));
                    sb.Append(string.Format("Peak Working Set:          {0}\r\n", process.PeakWorkingSet64.ToString()));
                    sb.Append(string.Format("Virtual Memory Size:       {0}\r\n", process.VirtualMemorySize64.ToString()));
                    // GetThreadList and GetModuleList catch their own errors, so a failure in the
                    // thread section still lets the module section be written. Their markers
                    // appear inside their own sections.
                    sb.Append("\r\n");

                    // create process thread list
                    sb.Append(GetThreadList(process));

                    // create process module list
                    sb.Append(GetModuleList(process));
                }
                catch (Exception)
                {
                    sb.Append("<error during retrieving process information>\r\n");
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Method GetThreadList
        /// </summary>
        public static string GetThreadList(Process process)
        {
            // Returns an empty string for a null process; otherwise it writes a thread count and
            // then one block per thread.
            StringBuilder sb = new StringBuilder();

            if (process != null)
            {
                try
                {
                    ProcessThread    processThread = null;

                    sb.Append(string.Format("Number of process threads: {0} \r\n", process.Threads.Count.ToString()));

                    foreach (ProcessThread var_Item in process.Threads)
                    {
                        processThread = var_Item;

                        sb.Append("\r\n");
                        sb.Append(string.Format("ID:                        {0}\r\n", processThread.Id.ToString()));
                        sb.Append(string.Format("Thread State:              {0}\r\n", processThread.ThreadState.ToString()));

                        // ProcessThread.WaitReason throws InvalidOperationException unless the
                        // thread is waiting, so it is read only in the Wait state.
                        if (processThread.ThreadState == System.Diagnostics.ThreadState.Wait)
                        {
                            sb.Append(string.Format("Wait Reason:               {0}\r\n", processThread.WaitReason.ToString()));
                        }

                        sb.Append(string.Format("Current Priority:          {0}\r\n", processThread.CurrentPriority.ToString()));
                        sb.Append(string.Format("Priority Level:            {0}\r\n", processThread.PriorityLevel.ToString()));
                        // An exception on any thread ends the loop; the threads after it are left
                        // out and the marker follows.
                        sb.Append(string.Format("Start Time:                {0}\r\n", processThread.StartTime.ToString()));
                        sb.Append("\r\n");
                    }
                }
                catch (Exception)
                {
                    sb.Append("<error during retrieving process thread information>\r\n");
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Method GetModules
        /// </summary>
        public static string GetModuleList(Process process)
        {
            // Returns an empty string for a null process; otherwise it writes a module count and
            // then one block per loaded module.
            StringBuilder   sb = new StringBuilder();

            if (process != null)
            {
                try
                {
                    ProcessModule   processModule = null;

                    sb.Append(string.Format("Number of process modules: {0} \r\n", process.Modules.Count.ToString()));

                    foreach (ProcessModule var_Item in process.Modules)
                    {
                        processModule = var_Item;

                        sb.Append("\r\n");
                        // FileVersionInfo.ToString yields a multi-line block that brings its own
                        // line breaks, so no newline is added before the base address line.
                        sb.Append(processModule.FileVersionInfo.ToString());
                        // The base address is converted to Int64 and printed in decimal, not hex.
                        sb.Append(string.Format("Base Address:     {0}\r\n", processModule.BaseAddress.ToInt64().ToString()));
                        sb.Append(string.Format("Memory Size:      {0}\r\n", processModule.ModuleMemorySize.ToString()));
                        sb.Append("\r\n");
                    }
                }
                catch (Exception)
                {
                    sb.Append("<error during retrieving process module information>\r\n");
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Method GetExceptionDump
        /// </summary>
        public static string GetExceptionDump(Exception exception)
        {
            // Returns an empty string for null. Otherwise it writes the outer message with its
            // stack, each inner exception numbered from 1, and then the stack of the current call.
            StringBuilder sb = new StringBuilder();

            if (exception != null)
            {
                // append the callstack of the exception
                sb.Append(string.Format("Exception: {0}\r\n", exception.Message));
                sb.Append("\r\n");

                if (exception.StackTrace != null)
                {
                    // CRLF is first turned into LF so that traces with either line ending split
                    // the same way. Each line gets a two-digit index, "00", "01" and so on; index
                    // 100 and above prints three digits.
                    string[] stacktraceLines = exception.StackTrace.Replace("\r\n", "\n").Split('\n');
                    for (int i=0; i < stacktraceLines.GetLength(0); i++)
                    {
                        sb.Append(string.Format("  Stack {0} - {1}\r\n", i.ToString("00"), stacktraceLines[i]));
                    }
                }
                sb.Append("\r\n");

                // append all inner exceptions
                int count = 1;

                // Walks the InnerException chain to its end, so with two levels of nesting the
                // labels read "Inner Exception 1" and "Inner Exception 2".
                for (Exception innerException = exception.InnerException; innerException != null; innerException = innerException.InnerException)
                {
                    // append the callstack of the exception
                    sb.Append(string.Format("Inner Exception {0}: {1}\r\n", count.ToString(), innerException.Message));
                    sb.Append("\r\n");

                    if (innerException.StackTrace != null)
                    {
                        // Same normalising and splitting as for the outer exception; a null
                        // StackTrace, as on an exception that was never thrown, skips the stack
                        // lines.
                        string[] stacktraceLines = innerException.StackTrace.Replace("\r\n", "\n").Split('\n');

                        for (int i=0; i < stacktraceLines.GetLength(0); i++)
                        {
                            sb.Append(string.Format("  Stack {0} - {1}\r\n", i.ToString("00"), stacktraceLines[i]));
                        }
                    }
                    sb.Append("\r\n");

                    count++;
                }
                sb.Append("\r\n");
                sb.Append("\r\n");

                // append the current callstack
                string[] callstackLines = new StackTrace(true).ToString().Replace("\r\n", "\n").Split('\n');

                // This call stack is taken when the dump is built, not where the exception was
                // thrown, so its top frames are this method and its callers. Passing true asks for
                // file and line data where it is available.
                for (int i=0; i < callstackLines.GetLength(0); i++)
                {
                    sb.Append(string.Format("Callstack {0} - {1}\r\n", i.ToString("00"), callstackLines[i]));
                }

                sb.Append("\r\n");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Method CreateDumpZipfile
        /// </summary>
        public static string CreateDumpZipfile(CrashDumpSetting setting, string path)
		{
            // Passing null as the name start selects the temp-file based naming.
            return CreateDumpZipfile(setting, path, null);
		}
		/// <summary>
		/// Method CreateDumpZipfile
		/// </summary>
		public static string CreateDumpZipfile(CrashDumpSetting setting, string path, string DumpFileNameStart)
        {
            // An empty string means no name has been chosen yet; the catch below deletes a file
            // only when this is non-empty.
            string zipfileName = string.Empty;
            
            try
            {
                // create the zip file in case of missing path information
				if ((path == null) || (path.Length <= 0))
				{
					// create the full zip filename with the temp path as base
					if (DumpFileNameStart == null)
					{
						// Path.GetTempFileName creates an empty file in the temp folder; only its
						// name is reused, with a new extension.
						string tmp = Path.GetTempFileName();
						// For example "tmp1A2.tmp" in the temp folder becomes
						// "tmp1A2.ErrorReport.zip" in the same folder.
						zipfileName = Path.ChangeExtension(tmp, DumpHelper.ZIP_NAME);
					}
					else
					{
						string prefix = Path.GetTempPath();
						// Adds a trailing separator so the name start is not glued onto the folder
						// name.
						if (!prefix.EndsWith(Path.DirectorySeparatorChar.ToString()))
						{
							prefix = prefix + Path.DirectorySeparatorChar;
						}
						// Probes numbered names from 1 upward and keeps the first one that does
						// not exist. With start "Crash" and Crash1.zip present, it picks
						// Crash2.zip. If 1 through 99998 all exist, the name stays empty, the
						// FileStream constructor below throws, and the method returns null.
						for (int i = 1; i < 99999; i++)
						{
							string zipName = prefix + DumpFileNameStart + i.ToString() + DumpHelper.ZIP_EXT;
							if (!File.Exists(zipName))
							{
								zipfileName = zipName;
								break;
							}
						}
					}
				}
				else
				{
					//CREATE FOLDER
					if (!Directory.Exists(path))
					{
						// Creates the folder, including any missing parent folders, before the
						// archive is written into it.
						Directory.CreateDirectory(path);
					}
					
					// create the full zip filename with the given path
					string prefix = path;
					
					// Same separator check as for the temp path.
					if (!prefix.EndsWith(Path.DirectorySeparatorChar.ToString()))
					{
						prefix = prefix + Path.DirectorySeparatorChar;
					}

					if (DumpFileNameStart == null)
					{
						// Takes the base name of a fresh temp file and places it in the given
						// folder with ".zip", so "tmp1A2.tmp" gives "tmp1A2.zip" there.
						zipfileName = prefix;
						zipfileName += Path.GetFileNameWithoutExtension(Path.GetTempFileName());
						zipfileName += DumpHelper.ZIP_EXT;
					}
					else
					{
						// Same first-free-number probe as for the temp folder, but inside the
						// given folder.
						for (int i = 1; i < 99999; i++)
						{
							string zipName = prefix + DumpFileNameStart + i.ToString() + DumpHelper.ZIP_EXT;
							if (!File.Exists(zipName))
							{
								zipfileName = zipName;
								break;
							}
						}
					}
				}

                //--------------------------------------------------------------
                // create the zip file which contains all info and data files
                //--------------------------------------------------------------
                using (FileStream fs = new FileStream(zipfileName, FileMode.Create))
                {
                    // Everything written to this stream is compressed into fs; SetLevel takes 0 to
                    // 9, and 6 is a middle setting between speed and size.
                    ZipOutputStream stream = new ZipOutputStream(fs);
                    stream.SetLevel(6);

                    // Store the applications runtime information and the exception into the zip as text files
                    try
                    {
                        ZipEntry        entry = null;

                        // store info file
                        entry = new ZipEntry(DumpHelper.INFO_FILE);
                        // Each PutNextEntry closes the previous entry, so the Write calls that
                        // follow always fill the newest entry.
                        stream.PutNextEntry(entry);

                        // Encoding.ASCII turns any non-ASCII character into '?', so names or paths
                        // in the info text can lose characters.
                        byte[]  nameBuffer = Encoding.ASCII.GetBytes(setting.Info());
                        stream.Write(nameBuffer, 0, nameBuffer.Length);

						// store crashdumpfile
						entry = new ZipEntry("MINICRASHDUMP.dmp");
						// This entry is created in every run; its bytes come from CrashDumpFile
						// when a path is set and from the CrashDump array otherwise.
						stream.PutNextEntry(entry);
                        if (setting.CrashDumpFile != null)
                        {
                            try
                            {
                                // Opening with FileShare.ReadWrite lets the file be read while
                                // another writer still holds it open.
                                using (FileStream fileStream = new FileStream(setting.CrashDumpFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    nameBuffer = new byte[DumpHelper.BUFFER_SIZE];

                                    // Copies in chunks until Read returns 0; only numBytesRead
                                    // bytes are written, so a short last chunk adds no stale
                                    // buffer data.
                                    int numBytesRead = fileStream.Read(nameBuffer, 0, DumpHelper.BUFFER_SIZE);
                                    while (numBytesRead > 0)
                                    {
                                        stream.Write(nameBuffer, 0, numBytesRead);
                                        numBytesRead = fileStream.Read(nameBuffer, 0, DumpHelper.BUFFER_SIZE);
                                    }
                                    fileStream.Close();
                                }
                            }
                            catch (Exception)
                            {
                                // intentionally empty
                            }                            
                        } 
                        else
                        {
                            // An empty array leaves the dump entry empty.
                            stream.Write(setting.CrashDump, 0, setting.CrashDump.Length);
                        }

                        // store environment file
                        entry = new ZipEntry(DumpHelper.ENVIRONMENT_FILE);
                        stream.PutNextEntry(entry);

                        // The environment text is collected at archive time, not when the error
                        // happened.
                        nameBuffer = Encoding.ASCII.GetBytes(DumpHelper.GetEnvironmentInfo());
                        stream.Write(nameBuffer, 0, nameBuffer.Length);

                        // store exception file
                        if (setting.Exception != null)
                        {
                            entry = new ZipEntry(DumpHelper.EXCEPTION_FILE);
                            stream.PutNextEntry(entry);

                            nameBuffer = Encoding.ASCII.GetBytes(DumpHelper.GetExceptionDump(setting.Exception));
                            stream.Write(nameBuffer, 0, nameBuffer.Length);
                        }

                        // store process file
                        if (setting.Process != null)
                        {
                            entry = new ZipEntry(DumpHelper.PROCESS_FILE);
                            stream.PutNextEntry(entry);

                            nameBuffer = Encoding.ASCII.GetBytes(DumpHelper.GetProcessInfo(setting.Process));
                            stream.Write(nameBuffer, 0, nameBuffer.Length);
                        }

                        // store each file as a zip entry
                        for (int i = 0; i < setting.Files.Count; i++)
                        {
                            // Entries use only the file name, so two listed files with the same
                            // name in different folders produce two entries with that same name.
                            string  shortFilename = Path.GetFileName(setting.Files[i]);

                            try
                            {
                                entry = new ZipEntry(shortFilename);
                                stream.PutNextEntry(entry);

                                using (FileStream binaryReadStream = new FileStream(
                                    setting.Files[i], 
                                    FileMode.Open, 
                                    FileAccess.Read, 
                                    FileShare.ReadWrite))
                                {
                                    nameBuffer = new byte[DumpHelper.BUFFER_SIZE];

                                    int numBytesRead = binaryReadStream.Read(nameBuffer, 0, DumpHelper.BUFFER_SIZE);
                                    while (numBytesRead > 0)
                                    {
                                        stream.Write(nameBuffer, 0, numBytesRead);
                                        numBytesRead = binaryReadStream.Read(nameBuffer, 0, DumpHelper.BUFFER_SIZE);
                                    }
                                    binaryReadStream.Close();
                                }
                            }
                            catch (Exception e)
                            {
                                // create a help file for the case of file open error
                                entry = new ZipEntry(shortFilename);
                                // If opening or reading fails, a second entry with the same name
                                // holds the error message. When the failure comes mid-copy, the
                                // archive then has a partial entry followed by this one.
                                stream.PutNextEntry(entry);

                                nameBuffer = Encoding.ASCII.GetBytes(e.Message);
                                stream.Write(nameBuffer, 0, nameBuffer.Length);
                            }
                        }

                        // store each content as a zip entry
                        foreach (System.Collections.DictionaryEntry var_Item in setting.Contents)
                        {
                            // Each key becomes an entry name and each value is written through
                            // ToString as ASCII text.
                            string  shortFilename = var_Item.Key.ToString();

                            entry = new ZipEntry(shortFilename);
                            stream.PutNextEntry(entry);
                            
                            string content = var_Item.Value.ToString();

                            nameBuffer = Encoding.ASCII.GetBytes(content);
                            stream.Write(nameBuffer, 0, nameBuffer.Length);
                        }

                        // close the zip entries
                        stream.Finish();
                    }
                    finally
                    {
                        // Closing the zip stream also ends its entries, and this runs even when an
                        // entry write throws.
                        if (stream != null)
                        {
                            stream.Close();
                        }
                    }

                    fs.Close();
                }
            }
            catch (Exception)
            {
                // remove dump zipfile in case of exception
                if (zipfileName.Length > 0)
                {
                    // Deletes the partial archive so no broken zip is left behind; an error while
                    // deleting is ignored.
                    try
                    {
                       File.Delete(zipfileName);
                    }
                    catch (Exception)
                    {
                    }
                }

                // A null return is the only failure signal callers get.
                zipfileName = null;
            }

            // Holds the full archive path on success, or null after a failure.
            return zipfileName;
        }
        #endregion
        
    }
}
