/*
 * Gathers the details of an error report and takes a memory dump of a process through
 * MiniCrashDump, either as bytes held in memory or as a file on disk. Each CreateCrashDump or
 * CreateCrashDumpFile overload records the target process, the dump type and, where given, an
 * exception, then stores the result in CrashDump or CrashDumpFile. Info builds a plain-text
 * summary from the user-entered fields, then lists the size of each attached item: the dump, the
 * texts from DumpHelper, the paths in Files and the Contents entries. DeleteCrashDumpFile removes
 * the dump file named by CrashDumpFile.
 */
using System;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;


namespace ZalneZa.Common.UserInterface.CrashDump
{
    public sealed class CrashDumpSetting
    {
        Process _process;
        /// <summary>
        /// Set only by the overloads that take an exception; the other overloads leave it
        /// unchanged, so an exception from an earlier call still appears in Info.
        /// </summary>
        Exception _exception;

        /// <summary>
        /// Starts as an empty array so Info can read its Length before any dump is taken.
        /// </summary>
        byte[] _crashDumpData = new byte[0];
        CrashDumpType _crashDumpDataType;

        public CrashDumpSetting()
        {
            Files = new List<string>();
            Contents = new Dictionary<string, string>();
        }

        public string ApplicationName { get; set; }

        public string Title { get; set; }

        public string Path { get; set; }

        public string FileName { get; set; }

        public string Description { get; set; }

        public bool AllowToContact { get; set; }

        public string ContactAddress { get; set; }

        public string ContactFullName { get; set; }    

        public Process Process { get; private set; }

        public CrashDumpType CrashDumpType { get; private set; }

        /// <summary>
        /// Paths whose sizes Info reads from disk when it builds the report.
        /// </summary>
        public List<string> Files { get; private set; }

        /// <summary>
        /// Maps a name to text; Info reports the text's character count as its size.
        /// </summary>
        public Dictionary<string, string> Contents { get; private set; }

        public Exception Exception { get; set; }

        public byte[] CrashDump
        {
            get
            {
                return _crashDumpData;
            }
            // A null value is stored as an empty array, so readers never see null; if
            // MiniCreateDump returns null, CrashDump ends up with Length 0.
            set
            {
                _crashDumpData = value;

                if (_crashDumpData == null)
                {
                    _crashDumpData = new byte[0];
                }
            }
        }

        public string CrashDumpFile { get; private set; }

        /// <summary>
        /// Any exception is swallowed and turned into false, for example when GetProcessById finds
        /// no running process with that id.
        /// </summary>
        public bool CreateCrashDump(int processId, CrashDumpType dumpType)
        {
            try
            {
                return CreateCrashDump(Process.GetProcessById(processId), dumpType);
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// A null process means the current process is dumped. Success means the dump produced at
        /// least one byte.
        /// </summary>
        public bool CreateCrashDump(Process process, CrashDumpType dumpType)
        {
            _process = process;
            if (_process == null)
            {
                _process = Process.GetCurrentProcess();
            }

            _crashDumpDataType = dumpType;

            CrashDump = MiniCrashDump.MiniCreateDump(_process, _crashDumpDataType);

            return (_crashDumpData != null && _crashDumpData.Length > 0);
        }

        /// <summary>
        /// Works like the overload above, but also keeps the exception so Info lists Exception.txt
        /// and passes it on to MiniCreateDump.
        /// </summary>
        public bool CreateCrashDump(Process process, CrashDumpType dumpType, Exception exception)
        {
            _process = process; 
            _exception = exception;

            if (_process == null)
            {
                _process = Process.GetCurrentProcess();
            }

            _crashDumpDataType = dumpType;

            CrashDump = MiniCrashDump.MiniCreateDump(_process, _crashDumpDataType, exception);

            return (_crashDumpData != null && _crashDumpData.Length > 0);
        }


        /// <summary>
        /// Follows the same pattern as the id overload of CreateCrashDump: any exception becomes
        /// false.
        /// </summary>
        public bool CreateCrashDumpFile(int processId, CrashDumpType dumpType)
        {
            try
            {
                return CreateCrashDumpFile(Process.GetProcessById(processId), dumpType);
            }
            catch (Exception)
            {
            }
            
            return false;
        }

        /// <summary>
        /// Success means MiniCreateDumpFile returned a non-empty path. CrashDumpFile is overwritten
        /// even on failure, and Info and DeleteCrashDumpFile rely on it.
        /// </summary>
        public bool CreateCrashDumpFile(Process process, CrashDumpType dumpType)
        {
            _process = process;
            if (_process == null)
            {
                _process = Process.GetCurrentProcess();
            }

            _crashDumpDataType = dumpType;

            CrashDumpFile = MiniCrashDump.MiniCreateDumpFile(_process, _crashDumpDataType);

            return (CrashDumpFile != null && CrashDumpFile.Length > 0);
        }

        public bool CreateCrashDumpFile(Process process, CrashDumpType dumpType, Exception exception)
        {
            _process = process;
            _exception = exception;

            if (_process == null)
            {
                _process = Process.GetCurrentProcess();
            }

            _crashDumpDataType = dumpType;

            CrashDumpFile = MiniCrashDump.MiniCreateDumpFile(_process, _crashDumpDataType, exception);

            return (CrashDumpFile != null && CrashDumpFile.Length > 0);
        }

        /// <summary>
        /// Errors from File.Delete are ignored, and CrashDumpFile keeps the path afterwards, so
        /// Info will still try to read the deleted file.
        /// </summary>
        public void DeleteCrashDumpFile()
        {
            try
            {
                if (CrashDumpFile != null && CrashDumpFile.Length > 0)
                {
                    File.Delete(CrashDumpFile);
                }
            }
            catch (Exception)
            {                
            }
        }

        /// <summary>
        /// Each section ends with two CRLF pairs, and empty text fields print "unspecified". The
        /// name and e-mail lines appear only when AllowToContact is true.
        /// </summary>
        public string Info()
        {
            StringBuilder builder = new StringBuilder();

            builder.Append("TORVODEX Error Report: ");
            builder.Append(ApplicationName);
            builder.Append("\r\n");
            builder.Append("\r\n");

            builder.Append("Title: ");
            if (!String.IsNullOrEmpty(Title))
            {
                builder.Append(Title);
            }
            else
            {
                builder.Append("unspecified");
            }
            builder.Append("\r\n");
            builder.Append("\r\n");

            builder.Append("Description: ");
            if (!String.IsNullOrEmpty(Description))
            {
                builder.Append(Description);
            }
            else
            {
                builder.Append("unspecified");
            }
            builder.Append("\r\n");
            builder.Append("\r\n");

            builder.Append("Contact: ");
            if (AllowToContact)
            {
                builder.Append(" allowed");
            }
            else
            {
                builder.Append(" not allowed");
            }
            builder.Append("\r\n");
            builder.Append("\r\n");

            if (AllowToContact)
            {
                builder.Append("Full name: ");
                if (!String.IsNullOrEmpty(ContactFullName))
                {
                    builder.Append(ContactFullName);
                }
                else
                {
                    builder.Append("unspecified");
                }
                builder.Append("\r\n");
                builder.Append("\r\n");

                builder.Append("E-mail: ");
                if (!String.IsNullOrEmpty(ContactAddress))
                {
                    builder.Append(ContactAddress);
                }
                else
                {
                    builder.Append("unspecified");
                }
                builder.Append("\r\n");
                builder.Append("\r\n");
            }

            builder.Append("Files: ");
            builder.Append("\r\n");

            // When a dump file path is set, its size is read from disk; if opening fails, the size
            // stays 0 and the entry is still listed. Without a file path, the length of the
            // in-memory array is used.
            if (CrashDumpFile != null)
            {
                long fileSize = 0;
                try
                {
                    // FileShare.ReadWrite allows the size to be read while another handle still
                    // has the file open for writing.
                    using (FileStream stream = new FileStream(CrashDumpFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        fileSize = stream.Length;
                        stream.Close();
                    }
                }
                catch (Exception)
                {                    
                }
                builder.Append(String.Format("  {0}: {1}\r\n", "MINICRASHDUMP.dmp", FileSize(fileSize)));
            }
            else
            {
                builder.Append(String.Format("  {0}: {1}\r\n", "MINICRASHDUMP.dmp", FileSize(_crashDumpData.Length)));
            }

            // DumpHelper regenerates these texts on each call, and their reported sizes are
            // character counts rather than byte counts on disk.
            builder.Append(String.Format("  {0}: {1}\r\n", "Environment.txt", FileSize(DumpHelper.GetEnvironmentInfo().Length)));
            
            builder.Append(String.Format("  {0}: {1}\r\n", "Process.txt", FileSize(DumpHelper.GetProcessInfo(Process).Length)));

            if (_exception != null)
            {
                builder.Append(String.Format("  {0}: {1}\r\n", "Exception.txt", FileSize(DumpHelper.GetExceptionDump(_exception).Length)));
            }

            for (int i = 0; i < Files.Count; i++)
            {
                // A file that cannot be opened is left out of the list, unlike the dump file,
                // which is listed with size 0.
                try
                {
                    long fileSize = 0;
                    using (FileStream stream = new FileStream(Files[i], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        fileSize = stream.Length;
                        stream.Close();
                    }
                    builder.Append(String.Format("  {0}: {1}\r\n", Files[i], FileSize(fileSize)));
                }
                catch (Exception)
                {                    
                }
            }

            foreach (KeyValuePair<string, string> element in Contents)
            {
                // The size shown is the character count of the stored text.
                builder.Append(String.Format("  {0}: {1}\r\n", element.Key, FileSize(element.Value.Length)));
            }

            return builder.ToString();
        }
        
        /// <summary>
        /// Picks a unit by powers of 1024 and prints one decimal using the current culture. For
        /// example, 1023 gives "1023 Bytes", 1536 gives 1536/1024 = 1.5, so "1.5 KBytes", and
        /// 3145728 gives 3.0 MBytes.
        /// </summary>
        private string FileSize(long fileSize)
        {
            string sizeString = String.Empty;

            if (fileSize < 1024)
            {
                sizeString = fileSize.ToString() + " Bytes";
            }
            else if (fileSize < 1024 * 1024)
            {
                double value = (fileSize / 1024d);
                sizeString = value.ToString("0.0") + " KBytes";
            }
            else if (fileSize < 1024 * 1024 * 1024)
            {
                double value = (fileSize / 1024d / 1024d);
                sizeString = value.ToString("0.0") + " MBytes";
            }
            else
            {
                double value = (fileSize / 1024d / 1024d / 1024d);
                sizeString = value.ToString("0.0") + " GBytes";
            }

            return sizeString;
        }
    }
}
