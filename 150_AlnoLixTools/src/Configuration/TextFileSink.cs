using QuateTo.Tools;
using ZalneZa.Common.Xml;
using AlnoLix.Resource;

namespace AlnoLix.Tools.Configuration
{
    /// <summary>
    /// Class TextFileSink containing required data to handle the log file by log library.
    /// </summary>
    public class TextFileSink
    {
        /// <summary>
        /// Minimal file count of log file
        /// </summary>
        public const int FileCountMinimum = 2;

        /// <summary>
        /// Maximum file count of log file
        /// </summary>
        public const int FileCountMaximum = 100;

        /// <summary>
        /// Minimal size of log file in megabytes
        /// </summary>
        public const int FileSizeMinimum = 1;

        /// <summary>
        /// Maximum size of log file in megabytes
        /// </summary>
        public const int FileSizeMaximum = 100;

        /// <summary>
        /// Holds the size in megabytes while in memory; it is stored in bytes in the XML.
        /// </summary>
        private string _fileName;
        private string _fileFolder;
        private int _maximumFileCount;
        private int _maximumFileSize;

        /// <summary>
        /// Create new TextFileSink class instance
        /// </summary>
        public TextFileSink()
        {
            // The defaults go through the validating setters, so they must satisfy the same rules
            // as caller values, with count and size at their minimums.
            FileName = "Log";
            FileFolder = ConfigFileManager.MachineDataPath;
            MaximumFileCount = FileCountMinimum;
            MaximumFileSize = FileSizeMinimum;
        }

        /// <summary>
        /// Create new TextFileSink class instance
        /// </summary>
        /// <param name="fileName">Log file name</param>
        public TextFileSink(string fileName)
            : this()
        {
            // The parameterless constructor runs first, so the folder, count and size defaults
            // still apply and only the name is replaced.
            FileName = fileName;
        }

        /// <summary>
        /// Create new TextFileSink class instance
        /// </summary>
        /// <param name="fileName">Log file name</param>
        /// <param name="fileFolder">Log file folder</param>
        /// <param name="maximumFileCount">Maximum file count of log file</param>
        /// <param name="maximumFileSize">Maximum size of log file</param>
        public TextFileSink(string fileName, string fileFolder, int maximumFileCount, int maximumFileSize)
        {
            // Does not chain to the default constructor; every argument is checked by its setter,
            // and an invalid one throws before the object exists.
            FileName = fileName;
            FileFolder = fileFolder;
            MaximumFileCount = maximumFileCount;
            MaximumFileSize = maximumFileSize;
        }

        /// <summary>
        /// Gets or sets log file name
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                // Rejects a name the validator refuses, so an invalid name never replaces the
                // stored one.
                if (!Validators.IsValidFileName(value))
                {
                    throw new InvalidFileOrPathNameException();
                }

                _fileName = value;
            }
        }

        /// <summary>
        /// Gets or sets log file folder.
        /// </summary>
        public string FileFolder
        {
            get
            {
                return _fileFolder;
            }
            set
            {
                // Only an absolute path is accepted for the log folder.
                if (!Validators.IsValidAbsolutePath(value))
                {
                    throw new InvalidFileOrPathNameException();
                }

                _fileFolder = value;
            }
        }

        /// <summary>
        /// Gets or sets log file maximum file count.
        /// </summary>
        public int MaximumFileCount
        {
            get
            {
                return _maximumFileCount;
            }
            set
            {
                // Both bounds are inclusive: 2 to 100 files.
                if (value < FileCountMinimum || value > FileCountMaximum)
                {
                    throw new InvalidMaximumFileCountException(FileCountMinimum, FileCountMaximum);
                }

                _maximumFileCount = value;
            }
        }

        /// <summary>
        /// Gets or sets log file maximum size
        /// </summary>
        public int MaximumFileSize
        {
            get
            {
                return _maximumFileSize;
            }
            set
            {
                // Both bounds are inclusive and in megabytes: 1 to 100 MB.
                if (value < FileSizeMinimum || value > FileSizeMaximum)
                {
                    throw new InvalidMaximumFileSizeException(FileSizeMinimum, FileSizeMaximum);
                }

                _maximumFileSize = value;
            }
        }

        /// <summary>
        /// Create new TextFileSink class instance with same values
        /// </summary>
        /// <returns></returns>
        internal TextFileSink DeepCopy()
        {
            // Starts from the defaults, then copies each field through the setters, so a value
            // loaded from XML that breaks a rule throws here.
            TextFileSink sink = new TextFileSink();

            sink.FileName = _fileName;
            sink.FileFolder = _fileFolder;
            sink.MaximumFileCount = _maximumFileCount;
            sink.MaximumFileSize = _maximumFileSize;

            return sink;
        }

        /// <summary>
        /// Save data to configuration file 
        /// </summary>
        /// <param name="builder">Xml builder</param>
        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("TextFileSink");

            builder.AddElement("FileName", _fileName);
            builder.AddElement("FileFolder", _fileFolder);
            builder.AddElement("MaximumFileCount", _maximumFileCount);
            // Written in bytes: 100 MB is stored as 104857600, which still fits in an int. The
            // maximum, 100 MB, is the largest whole megabyte count below the int overflow point
            // times 1048576.
            builder.AddElement("MaximumFileSize", _maximumFileSize * 1024 * 1024);

            builder.EndElement();
        }

        /// <summary>
        /// Load data from configuration file
        /// </summary>
        /// <param name="loader">Xml loader</param>
        /// <returns></returns>
        internal bool Load(XmlLoader loader)
        {
            // Returns false without touching any field when the element is missing, so the current
            // values are kept.
            if (!loader.SelectElement("TextFileSink"))
            {
                return false;
            }

            // Reads straight into the fields and skips the setters, so loaded values are not
            // checked against the name, path or range rules.
            loader.ReadElement("FileName", out _fileName);
            loader.ReadElement("FileFolder", out _fileFolder);
            loader.ReadElement("MaximumFileCount", out _maximumFileCount);
            loader.ReadElement("MaximumFileSize", out _maximumFileSize);

            // Converts the stored bytes back to megabytes; integer division drops any remainder,
            // so 1572864 bytes loads as 1 MB.
            _maximumFileSize /= (1024 * 1024);

            // Returns the loader to the parent element so later readers start from the same level.
            loader.UnselectElement();

            return true;
        }
    }
}
