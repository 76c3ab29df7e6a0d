using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Content
{
    /// <summary>
    /// Provides the mechanism to work with a package entry.
    /// </summary>
    internal class PackageEntry
    {
        private object _data;

        /// <summary>
        /// Instantiates a new instance of the 'PackageEntry' class.
        /// </summary>
        public PackageEntry()
        {
        }

        /// <summary>
        /// Instantiates a new instance of the 'PackageEntry' class.
        /// </summary>
        public PackageEntry(string name, PackageEntryType type)
        {
            this.Type = type;
            this.Name = name;
        }

        /// <summary>
        /// Returns the entry type.
        /// </summary>
        public PackageEntryType Type
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns the entry name without a file extension.
        /// </summary>
        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns or sets a string entry content.
        /// </summary>
        public string StringData
        {
            get { return _data as string; }
            set
            {
                ArgumentValidator.IsNotNullOrEmpty("value", value);
                _data = value;
            }
        }

        /// <summary>
        /// Returns or sets a binary entry content.
        /// </summary>
        public byte[] BinaryData
        {
            get { return _data as byte[]; }
            set
            {
                ArgumentValidator.IsNotNullOrEmpty("value", value);
                _data = value;
            }
        }

        /// <summary>
        /// Loads the entry from a zip archive entry.
        /// </summary>
        /// <param name="entry">The archive entry.</param>
        public void Load(ZipArchiveEntry entry)
        {
            // The type comes from the suffix, and matching is case-sensitive, so "A.XML" is
            // rejected.
            if (entry.FullName.EndsWith(".xml"))
            {
                Type = PackageEntryType.Xml;
            }
            else if (entry.FullName.EndsWith(".txt"))
            {
                Type = PackageEntryType.Text;
            }
            else if (entry.FullName.EndsWith(".bin"))
            {
                Type = PackageEntryType.Binary;
            }
            else
            {
                throw new PackageContentException(GetType(), "Unrecognized package entry type '{0}'.", entry.FullName);
            }
            // Strips the four-character suffix; every accepted suffix is exactly four characters
            // long.
            Name = entry.FullName.Substring(0, entry.FullName.Length - 4);

            if (Type == PackageEntryType.Xml || Type == PackageEntryType.Text)
            {
                // Text is decoded as UTF-16 (Encoding.Unicode), matching the writer in Save; files
                // written in another encoding will decode wrongly.
                using (var reader = new StreamReader(entry.Open(), Encoding.Unicode))
                {
                    _data = reader.ReadToEnd();
                }
            }
            else if (Type == PackageEntryType.Binary)
            {
                using (var reader = new BinaryReader(entry.Open()))
                {
                    // The cast limits entries to int.MaxValue bytes; larger entries overflow.
                    _data = reader.ReadBytes((int)entry.Length);
                }
            }
            else
            {
                throw new PackageContentException(GetType(), "Unexpected package entry type '{0}'.", Name);
            }
        }

        /// <summary>
        /// Saves the entry to a zip archive.
        /// </summary>
        /// <param name="archive">The archive to save in</param>
        public void Save(ZipArchive archive)
        {
            string zipEntryName;
            switch (Type)
            {
                case PackageEntryType.Xml:
                    zipEntryName = Name + ".xml";
                    break;
                case PackageEntryType.Text:
                    zipEntryName = Name + ".txt";
                    break;
                case PackageEntryType.Binary:
                    zipEntryName = Name + ".bin";
                    break;
                default:
                    throw new PackageContentException(GetType(), "Unrecognized package entry type '{0}'.", Type);

            }
            var zipEntry = archive.CreateEntry(zipEntryName);
            if (Type == PackageEntryType.Xml || Type == PackageEntryType.Text)
            {
                // UTF-16 with a byte order mark, which the reader in Load expects.
                using (var writer = new StreamWriter(zipEntry.Open(), Encoding.Unicode))
                {
                    writer.Write(_data as string);
                }
            }
            else if (Type == PackageEntryType.Binary)
            {
                using (var writer = new BinaryWriter(zipEntry.Open()))
                {
                    writer.Write(_data as byte[]);
                }
            }
            else
            {
                throw new PackageContentException(GetType(), "Unexpected package entry type '{0}'.", Name);
            }
        }

        /// <summary>
        /// Returns a string representation of this entry.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format("{0} ({1})", Name, Type);
        }
    }
}
