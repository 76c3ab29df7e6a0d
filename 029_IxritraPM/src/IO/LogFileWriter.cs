using System;
using System.IO;

namespace Ixritra.PM.IO
{
    /// <summary>
    /// Provides functionality for writing information to a log file. It is
    /// designed to make it possible to specify that written information should
    /// be put in a new, numbered file once the current file exceeds a certain
    /// size, and to limit how many old numbered files are kept around.
    /// The size feature allows for not letting any one file get too big.
    /// </summary>
    public class LogFileWriter
    {
        // the highest file suffix available
        private const int MaxFileCount = 100;
        // the format to use when creating files with numeric suffixes
        private const string FileNameFormat = "{0}{1:000}";
        // the extension to use if none exists in BaseFileName
        private const string DefaultExtension = ".log";

        // the output stream of the currently open file
        private StreamWriter _fileStream;
        // zero-relative value pointing to the next file to use for output
        private int _currentFileNumber;
        // the file size limit in KBytes (0 means no limit)
        private int _fileSizeLimitKB;

        // the base name (fully qualified path name) of the log file
        private string _baseFileName = string.Empty;
        // the actual name of the current log file
        private string _actualFileName = string.Empty;
        // whether the file is closed after each write
        private bool _closeAfterEachWrite = true;
        // how many old files to keep 
        private int _oldFilesToKeep = 5;

        /// <summary>
        /// Constructor.
        /// </summary>
        public LogFileWriter()
        {
            // default constructor
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="baseFileName">The relative or complete path to the log file to use.</param>
        /// <param name="closeAfterEachWrite">true to close after each write operation; otherwise false.</param>
        /// <param name="fileSizeLimitKB">How large (in KBytes) a file is permitted to reach before switching to a new file. Use 0 for no file size limit.</param>
        /// <param name="oldFilesToKeep">How many old numbered files to keep around.</param>
        /// <exception cref="ArgumentOutOfRangeException">Is thrown when fileSizeLimitKB or oldFilesToKeep is negative.</exception>
        /// <exception cref="ArgumentNullException">Is thrown when baseFileName is null.</exception>
        public LogFileWriter(string baseFileName, bool closeAfterEachWrite, int fileSizeLimitKB, int oldFilesToKeep)
        {
            // The same null and empty checks run in the BaseFileName setter; they are repeated
            // here so the errors name this parameter.
            if (baseFileName == null)
            {
                throw new ArgumentNullException("baseFileName", "You must specify a filename to send log output to.");
            }
            if (baseFileName == string.Empty)
            {
                throw new ArgumentOutOfRangeException("baseFileName", baseFileName, "You must specify a filename to send log output to.");
            }
            if (fileSizeLimitKB < 0)
            {
                throw new ArgumentOutOfRangeException("fileSizeLimitKB", fileSizeLimitKB, "Must be greater than or equal to 0.");
            }
            if (oldFilesToKeep < 0)
            {
                throw new ArgumentOutOfRangeException("oldFilesToKeep", oldFilesToKeep, "Must be greater than or equal to 0.");
            }

            // Setting BaseFileName closes any open stream and may add the default extension.
            BaseFileName = baseFileName;
            CloseAfterEachWrite = closeAfterEachWrite;
            FileSizeLimitKB = fileSizeLimitKB;
            OldFilesToKeep = oldFilesToKeep;
        }

        #region Public interface

        /// <summary>
        /// Gets or sets the base name of the log file (a relative or fully qualified path).
        /// </summary>
        /// <exception cref="ArgumentNullException">If the set value is null.</exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if the value is an empty string.</exception>
        public string BaseFileName
        {
            get
            {
                return _baseFileName;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("BaseFileName", "You must specify a filename to send log output to.");
                }
                if (value == string.Empty)
                {
                    throw new ArgumentOutOfRangeException("BaseFileName", value, "You must specify a filename to send log output to.");
                }
                // Closed before the name changes so the stream never keeps writing to the old
                // file.
                Close();

                _baseFileName = value;

                string extension = Path.GetExtension(_baseFileName);
                if (extension.Length == 0)
                {
                    // no extension, so add one
                    _baseFileName = Path.ChangeExtension(_baseFileName, DefaultExtension);
                }
            }
        }

        /// <summary>
        /// Gets the actual name of the current file being written to.
        /// </summary>
        public string ActualFileName
        {
            get
            {
                // If no file matching the base name pattern exists, numbering starts again from 0,
                // so a cleared directory resumes at the unnumbered file.
                if (!DoesLogFileExist())
                {
                    // if no log files in our path and name format then force a restart at file #0
                    CurrentFileNumber = 0;
                }

                // Number 0 maps to the base name itself, and 1 to 99 to a three-digit suffix.
                _actualFileName = CreateFileName(CurrentFileNumber);

                return _actualFileName;
            }
        }

        /// <summary>
        /// Gets or sets the zero-based file number to use when next switching.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if value less than zero when setting.</exception>
        public int CurrentFileNumber
        {
            get
            {
                return _currentFileNumber;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("CurrentFileNumber", value, "Must be greater than or equal to 0.");
                }

                _currentFileNumber = value;
            }
        }


        /// <summary>
        /// Gets or sets the CloseAfterEachWrite flag.
        /// </summary>
        public bool CloseAfterEachWrite
        {
            get
            {
                return _closeAfterEachWrite;
            }
            set
            {
                _closeAfterEachWrite = value;
            }
        }

        /// <summary>
        /// Gets or sets the limit size of the log file to use (in 
        /// KBytes). Use 0 for infinite size.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if value less than zero when setting.</exception>
        public int FileSizeLimitKB
        {
            get
            {
                return _fileSizeLimitKB;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("FileSizeLimitKB", value, "Must be greater than or equal to 0.");
                }

                _fileSizeLimitKB = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of old log files to retain. Use 0 to retain
        /// only the current file.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if value less than zero when setting.</exception>
        public int OldFilesToKeep
        {
            get
            {
                return _oldFilesToKeep;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("OldFilesToKeep", value, "Must be greater than or equal to 0.");
                }

                _oldFilesToKeep = value;
            }
        }

        /// <summary>
        /// Writes a message to the file.
        /// </summary>
        /// <param name="message">The message to write to the file.</param>
        public void Write(string message)
        {
            if (BaseFileName == null)
            {
                throw new ArgumentNullException("BaseFileName", "You must set BaseFileName before attempting to write.");
                
            }
            if (BaseFileName == string.Empty)
            {
                throw new ArgumentOutOfRangeException("BaseFileName", BaseFileName, "You must set BaseFileName before attempting to write.");
            }

            Open();

            _fileStream.Write(message);

            int fileSizeKB = 0;
            if (FileSizeLimitKB > 0)
            {
                // The size is read before any close because BaseStream is not reachable once the
                // writer is closed. It includes unflushed buffered data.
                fileSizeKB = (int) Convert.B2KB(_fileStream.BaseStream.Length);
            }

            if (CloseAfterEachWrite)
            {
                Close();
            }
            
            // Rollover happens after the write, so a file can pass the limit by up to one message.
            if ((FileSizeLimitKB > 0) && (fileSizeKB >= FileSizeLimitKB))
            {
                SwitchToNextFile();
            }
        }

        /// <summary>
        /// Writes a message to the file followed by a carriage return and line feed.
        /// </summary>
        /// <param name="message">The message to write to the file.</param>
        public void WriteLine(string message)
        {
            Write(message + "\r\n");
        }

        /// <summary>
        ///  Close the file stream.
        /// </summary>
        public void Close()
        {
            if (_fileStream != null)
            {
                _fileStream.Close();
                _fileStream = null;
            }
        }

        /// <summary>
        /// Flushes the buffered data to the underlying medium.
        /// </summary>
        public void Flush()
        {
            if (_fileStream != null)
            {
                _fileStream.Flush();
            }
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Open the file stream for output.
        /// </summary>
        private void Open()
        {
            if (_fileStream == null)
            {
                try
                {
                    // Append mode keeps content already in the file; ReadWrite sharing lets other
                    // processes read or write the log while it is open.
                    FileStream fs = new FileStream(ActualFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                    _fileStream = new StreamWriter(fs);
                }
                catch (Exception)
                {
                    // Leaves the writer closed so the next Write tries to open the file again.
                    _fileStream = null;
                    throw;
                }
            }
        }
        
        /// <summary>
        /// Creates the file name to use for output based on the
        /// specified file number.
        /// </summary>
        /// <param name="fileNumber">A zero-relative file number to create the file name for.</param>
        /// <exception cref="ArgumentOutOfRangeException">Thrown if fileNumber parameter is negative.</exception>
        private string CreateFileName(int fileNumber)
        {
            if (fileNumber < 0)
            {
                throw new ArgumentOutOfRangeException("fileNumber", fileNumber, "Must be greater than or equal to 0.");
            }

            string fileName = BaseFileName;
            if (fileNumber > 0)
            {
                string path = Path.GetDirectoryName(BaseFileName);
                string nameNoExt = Path.GetFileNameWithoutExtension(BaseFileName);
                string ext = Path.GetExtension(BaseFileName);
                // For example "C:\logs\app.log" with number 7 becomes "C:\logs\app007.log".
                string tempFileName = string.Format(FileNameFormat, nameNoExt, fileNumber);
                tempFileName = Path.ChangeExtension(tempFileName, ext);
                fileName = Path.Combine(path, tempFileName);
            }
            return fileName;
        }

        /// <summary>
        /// Returns whether the log file we think is in use is really present.
        /// </summary>
        private bool DoesLogFileExist()
        {
            string path = Path.GetDirectoryName(BaseFileName);
            if (string.IsNullOrEmpty(path))
            {
                path = ".";
            }

            string nameNoExt = Path.GetFileNameWithoutExtension(BaseFileName);
            string ext = Path.GetExtension(BaseFileName);

            // The wildcard matches the base file and its numbered copies, but also any other file
            // whose name begins the same way.
            string[] fileNames = Directory.GetFiles(path, nameNoExt + "*" + ext);

            if (fileNames.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Switches to the next file.
        /// </summary>
        private void SwitchToNextFile()
        {
            Close();

            int newFileNumber = CurrentFileNumber;

            // remove old file (if appropriate)
            if (OldFilesToKeep >= 0)
            {
                // Deletes the file OldFilesToKeep steps behind the current one, wrapping below 0.
                // For example current 2 and keep 5 gives 2-5+100 = 97.
                int oldFileNumber = newFileNumber - OldFilesToKeep;
                if (oldFileNumber < 0)
                {
                    oldFileNumber += MaxFileCount;
                }
                string oldFileName = CreateFileName(oldFileNumber);
                if (File.Exists(oldFileName))
                {
                    File.Delete(oldFileName);
                }
            }

            // increment for next file
            newFileNumber++;
            // Numbers wrap from 99 to 0, staying within MaxFileCount names.
            if (newFileNumber > 99)
            {
                newFileNumber = 0;
            }

            CurrentFileNumber = newFileNumber;

            // Reading ActualFileName may reset the number to 0 when no matching files are found.
            string fileNameToCreate = ActualFileName;

            // start the next file empty by removing any stale file of that name
            if (File.Exists(fileNameToCreate))
            {
                File.Delete(fileNameToCreate);
            }
        }

        #endregion

    }
}
