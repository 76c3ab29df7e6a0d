using ZalneZa.Common.Xml;
using ZalneZa.Common.Utils;


namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// Settings for rolling log files; each property setter throws when its value is outside the
    /// allowed range.
    /// </summary>
    public class TextFileSink
    {
        public const int FileCountMinimum = 2;
        public const int FileCountMaximum = 100;
        public const int FileSizeMinimum = 1;
        public const int FileSizeMaximum = 100;

        private string _fileName;
        private string _fileFolder;
        private int _maximumFileCount;
        private int _maximumFileSize;

        public TextFileSink()
        {
            FileName = "Log";
            // The default folder must count as a valid absolute path, or the parameterless
            // constructor throws.
            FileFolder = ConfigFileManager.MachineDataPath;
            MaximumFileCount = 2;
            MaximumFileSize = 1;

        }


        public TextFileSink(string fileName)
            : this()
        {
            FileName = fileName;
        }

        /// <summary>
        /// The field defaults are not applied here, so every argument must pass its own check or
        /// the constructor throws.
        /// </summary>
        public TextFileSink(string fileName, string fileFolder, int maximumFileCount, int maximumFileSize)
        {
            FileName = fileName;
            FileFolder = fileFolder;
            MaximumFileCount = maximumFileCount;
            MaximumFileSize = maximumFileSize;
        }
 
        public string FileName
        {
            get
            {
                return _fileName;
            }

            set
            {
                if (!PathUtils.IsValidFileName(value))
                {
                    ConfigurationExceptionThrower.InvalidFileOrPathName(GetType());
                }
                _fileName = value;
            }
        }

 

        public string FileFolder
        {
            get
            {
                return _fileFolder;
            }
            set
            {
                if (!PathUtils.IsValidAbsolutePath(value))
                {
                    ConfigurationExceptionThrower.InvalidFileOrPathName(GetType());
                }
                _fileFolder = value;
            }
        }
 

        public int MaximumFileCount
        {
            get
            {
                return _maximumFileCount;
            }
            set
            {
                if ((value < FileCountMinimum) || (value > FileCountMaximum))
                {
                    ConfigurationExceptionThrower.InvalidMaximumFileCount(GetType(), FileCountMinimum, FileCountMaximum);
                }
                _maximumFileCount = value;
            }
        }

 

        public int MaximumFileSize
        {
            get
            {
                return _maximumFileSize;
            }

            set
            {
                if ((value < FileSizeMinimum) || (value > FileSizeMaximum))
                {
                    ConfigurationExceptionThrower.InvalidMaximumFileSize(GetType(), FileSizeMinimum, FileSizeMaximum);
                }
                _maximumFileSize = value;
            }
        }

 

        internal TextFileSink DeepCopy()
        {
            // Assigning through the properties re-runs every validation on the copied values.
            return new TextFileSink()
            {                
                FileName = _fileName,
                FileFolder = _fileFolder,
                MaximumFileCount = _maximumFileCount,
                MaximumFileSize = _maximumFileSize
            };
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("TextFileSink");
            builder.AddElement("FileName", _fileName);
            builder.AddElement("FileFolder", _fileFolder);
            builder.AddElement("MaximumFileCount", _maximumFileCount);
            // The size is held in megabytes but written in bytes: 5 MB becomes 5*1024*1024 =
            // 5242880. Even at the maximum of 100 this is 104857600, well inside int range.
            builder.AddElement("MaximumFileSize", _maximumFileSize*1024*1024);
            builder.EndElement();
        }

        /// <summary>
        /// Returns false and leaves every field unchanged when there is no TextFileSink element.
        /// </summary>
        internal bool Load(XmlLoader loader)
        {
            if (!loader.SelectElement("TextFileSink"))
            {
                return false;
            }            
            // These reads fill the backing fields directly and skip the property checks, so loaded
            // values are not tested against the allowed ranges or path rules.
            loader.ReadElement("FileName", out _fileName);
            loader.ReadElement("FileFolder", out _fileFolder);
            loader.ReadElement("MaximumFileCount", out _maximumFileCount);
            loader.ReadElement("MaximumFileSize", out _maximumFileSize);
            // Reverses the byte conversion made when saving, so 5242880 read back becomes 5.
            // Integer division drops any remainder below one megabyte.
            _maximumFileSize /= 1048576;
            loader.UnselectElement();
            return true;
        }
    }
}
