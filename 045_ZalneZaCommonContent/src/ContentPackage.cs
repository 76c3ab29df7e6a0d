/*
 * Base for content packages: it holds named Xml, Text or Binary entries and moves them to and from
 * a zip archive. A package is read either on its own from a file or stream, where a ##Descriptor
 * entry carries version, type and content type, or as one section of a shared stream, where a
 * Structure from the parent's table gives its position. Derived classes use the protected Get and
 * Add helpers, and entry lookups ignore case. Save adds the descriptor entry for the write and
 * then removes it, and Load reads and removes it, so Entries lists only content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content
{
    /// <summary>
    /// Provides the base class for all content packages.
    /// </summary>
    public abstract class ContentPackage
    {
        /// <summary>
        /// Name of the entry that holds the standalone manifest; as an Xml entry it is stored in
        /// the zip as ##Descriptor.xml and is not left in _entries after Load or a completed Save.
        /// </summary>
        private const string DescriptorEntryName = "##Descriptor";
        /// <summary>
        /// Newest descriptor version written and accepted; Load rejects a descriptor with a higher
        /// Version, e.g. 2 while this is 1, and accepts equal or lower ones.
        /// </summary>
        internal const int PackageVersion = 1;

        /// <summary>
        /// Container package; null for the constructors that take no parent, so Load(XmlLoader),
        /// which reads _parent.Structures, needs a package built with a parent.
        /// </summary>
        private ApplicationPackage _parent;
        /// <summary>
        /// Keyed by the name given when the entry was added, or by the zip entry name without its
        /// extension; the dictionary compares keys exactly, while every lookup here uses
        /// case-insensitive scans.
        /// </summary>
        private Dictionary<string, PackageEntry> _entries;

        /// <summary>
        /// Returns the type of the package.
        /// </summary>
        public abstract ContentPackageType Type { get; }

        /// <summary>
        /// Instantiates a new instance of the 'ContentPackage' class.
        /// </summary>
        protected ContentPackage()
        {
            this.ContentType = ApplicationPackageType.Unknown;
            _entries = new Dictionary<string, PackageEntry>();
        }

        /// <summary>
        /// Instantiates a new instance of the 'ContentPackage' class.
        /// </summary>
        /// <param name="contentType">Content type of the package.</param>
        protected ContentPackage(ApplicationPackageType contentType)
        {
            this.ContentType = contentType;
            _entries = new Dictionary<string, PackageEntry>();
        }

        /// <summary>
        /// Instantiates a new instance of the 'ContentPackage' class.
        /// </summary>
        /// <param name="parent">The parent package container.</param>
        protected ContentPackage(ApplicationPackage parent)
        {
            ArgumentValidator.IsNotNull("parent", parent);
            _parent = parent;
            // Content type is taken from the parent's descriptor; a later Load(Stream) overwrites
            // it from the package's own descriptor.
            this.ContentType = parent.Descriptor.Type;
            _entries = new Dictionary<string, PackageEntry>();
        }

        /// <summary>
        /// Instantiates a new instance of the 'ContentPackage' class.
        /// </summary>
        /// <param name="other">Source content package.</param>
        protected ContentPackage(ContentPackage other)
        {
            ArgumentValidator.IsNotNull("other", other);
            // Requires the source to report the same Type as this instance, compared by identity
            // through ContentPackageType equality.
            ArgumentValidator.IsTrue("other", other.Type == this.Type, "Package is of different type.");
            this.ContentType = other.ContentType;
            this.Source = other.Source;
            _parent = other._parent;
            // The entry dictionary is shared, not copied: adding or removing entries through
            // either package is seen by both.
            _entries = other._entries;
        }

        /// <summary>
        /// Returns the content type of the package.
        /// </summary>
        public ApplicationPackageType ContentType
        {
            get;
            private set;
        }

        /// <summary>
        /// Returns or sets the source of customizations when content type is customization.
        /// </summary>
        public SourceApplication Source
        {
            get;
            protected set;
        }

        /// <summary>
        /// Returns names of all package entries.
        /// </summary>
        public IEnumerable<string> Entries
        {
            // Exposes the live key collection, so it reflects later additions and removals; the
            // descriptor key appears only while Save is running.
            get { return _entries.Keys; }
        }

        /// <summary>
        /// Loads a package from a specified file.
        /// </summary>
        /// <param name="filePath">Content package file.</param>
        public void Load(string filePath)
        {
            ArgumentValidator.IsNotNullOrEmpty("filePath", filePath);

            try
            {
                // Opens the file read-only; the stream is disposed once Load(Stream) returns or
                // throws.
                using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    this.Load(stream);
                }
            }
            catch (CommonException)
            {
                // Exceptions of the CommonException family pass through unchanged; anything else,
                // such as a missing file, is wrapped with the file path and
                // LogId.PackageDeserialization.
                throw;
            }
            catch (Exception e)
            {
                throw new PackageException(GetType(), LogId.PackageDeserialization, e, "Failed to read content package '{0}'.", filePath);
            }
        }

        /// <summary>
        /// Loads a package from a specified stream.
        /// </summary>
        /// <param name="stream">Content package stream.</param>
        public void Load(Stream stream)
        {
            ArgumentValidator.IsNotNull("stream", stream);

            try
            {
                // leaveOpen is true so the caller's stream stays open after the reader is
                // disposed.
                using (var reader = new BinaryReader(stream, Encoding.Unicode, true))
                {
                    // Treats the whole stream as this package's section, offset 0 and size
                    // stream.Length, so the stream must support Length.
                    this.Structure = new PackageStructure(PackageVersion, 0, (int)stream.Length);
                    // Entries are added to the current dictionary rather than replacing it, so
                    // loading into a package that already holds an entry of the same name makes
                    // Dictionary.Add throw, which surfaces as PackageContentException.
                    this.Load(reader);
                }

                // Read manifest
                {
                    var manifest = this.GetEntry(DescriptorEntryName);
                    // The manifest must exist under ##Descriptor and must have been stored as
                    // .xml; a .txt or .bin file with that name counts as missing.
                    if (manifest == null || manifest.Type != PackageEntryType.Xml)
                        throw new PackageFormatException(GetType(), "This is not a content package. No descriptor.");

                    // Removed before parsing, so it is gone from Entries whether or not the
                    // manifest proves valid.
                    this.RemoveEntry(DescriptorEntryName);
                    try
                    {
                        // The descriptor starts from this package's current values and Load
                        // overwrites them from the XML; without a SourceApplication element,
                        // Source keeps the value it had before the load.
                        var descriptor = new ContentPackageDescriptor(this);
                        descriptor.Load(manifest);

                        if (descriptor.Version > PackageVersion)
                            throw new PackageException(GetType(), LogId.PackageVersion, "Package version {0} is too new. Expected version {1} or older.", descriptor.Version, PackageVersion);

                        // Compared by identity, so a file written for a package of another type is
                        // refused even when it is otherwise well formed.
                        if (descriptor.Type != this.Type)
                            throw new PackageException(GetType(), LogId.PackageContent, "Package type is '{0}' while type '{1}' is expected.", descriptor.Type, this.Type);

                        this.ContentType = descriptor.ContentType;
                        this.Source = descriptor.Source;
                    }
                    catch (CommonException)
                    {
                        // Errors already in the CommonException family, such as the version and
                        // type checks above, keep their type; any other parse failure becomes
                        // PackageManifestException.
                        throw;
                    }
                    catch (Exception e)
                    {
                        throw new PackageManifestException(GetType(), e, "Content package manifest is corrupted.");
                    }
                }
            }
            catch (CommonException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new PackageException(GetType(), LogId.PackageDeserialization, e, "Failed to read content package.");
            }
        }

        /// <summary>
        /// Saves the package to the specified file.
        /// </summary>
        /// <param name="filePath">Package file.</param>
        public void Save(string filePath)
        {
            ArgumentValidator.IsNotNullOrEmpty("filePath", filePath);

            try
            {
                // FileMode.Create overwrites an existing file or creates a new one.
                using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    this.Save(stream);
                }
            }
            catch (CommonException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new PackageException(GetType(), LogId.PackageSerialization, e, "Failed to save content package to '{0}'.", filePath);
            }
        }

        /// <summary>
        /// Saves the package to the specified stream.
        /// </summary>
        /// <param name="stream">Package stream.</param>
        public void Save(Stream stream)
        {
            ArgumentValidator.IsNotNull("stream", stream);

            try
            {
                // Add manifest entry
                var descriptor = new ContentPackageDescriptor(this);
                // Reuses an existing Xml descriptor entry instead of adding one, so the
                // duplicate-name check in AddEntry does not apply here.
                var entry = this.AddOrReplaceEntry(DescriptorEntryName, PackageEntryType.Xml);
                // Writes the current Version, Type and ContentType, and Source only for a
                // Customization package that has one.
                descriptor.Save(entry);

                using (var writer = new BinaryWriter(stream, Encoding.Unicode, true))
                {
                    // A fresh structure for this write; Save(BinaryWriter) records where the zip
                    // starts and ends in the stream.
                    this.Structure = new PackageStructure();
                    this.Save(writer);
                }

                // Remove manifest
                this.RemoveEntry(DescriptorEntryName);
            }
            catch (CommonException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new PackageException(GetType(), LogId.PackageSerialization, e, "Failed to save content package.");
            }
        }

        /// <summary>
        /// Returns a string representation of this package.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // E.g. a package with 3 entries prints its Type followed by (3 entries); the count
            // excludes the descriptor outside Save.
            return string.Format("{0} ({1} entries)", Type, _entries.Count);
        }

        /// <summary>
        /// Checks if there is a package entry with a specified name.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <returns></returns>
        protected bool HasEntry(string name)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            // Matches regardless of case and of entry type.
            return this.GetEntry(name) != null;
        }

        /// <summary>
        /// Gets an Xml entry by name.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <returns></returns>
        protected XmlLoader GetXmlEntry(string name)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            // The Get helpers return null when no entry has the name or when it exists with
            // another type; e.g. a Text entry named Config makes GetXmlEntry("Config") return
            // null.
            var entry = this.GetEntry(name, PackageEntryType.Xml);
            if (entry == null)
                return null;
            // Builds a new XmlLoader from the stored text on each call.
            return new XmlLoader(entry.StringData);
        }

        /// <summary>
        /// Gets an Xml entry as string.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <returns></returns>
        protected string GetXmlEntryAsString(string name)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            var entry = this.GetEntry(name, PackageEntryType.Xml);
            if (entry != null)
                return entry.StringData;
            return null;
        }

        /// <summary>
        /// Gets an Xml entry as stream.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <param name="encoding">The encoding.</param>
        /// <returns></returns>
        protected Stream GetXmlEntryAsStream(string name, Encoding encoding = null)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            var entry = this.GetEntry(name, PackageEntryType.Xml);
            if (entry == null)
                return null;

            // UTF-8 unless an encoding is given; each call returns a new MemoryStream over freshly
            // encoded bytes, which the caller disposes.
            encoding = encoding ?? Encoding.UTF8;
            return new MemoryStream(encoding.GetBytes(entry.StringData));
        }

        /// <summary>
        /// Gets a text entry by name.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <returns></returns>
        protected string GetStringEntry(string name)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            var entry = this.GetEntry(name, PackageEntryType.Text);
            if (entry == null)
                return null;
            return entry.StringData;
        }

        /// <summary>
        /// Gets a binary entry by name as array of bytes.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <returns></returns>
        protected byte[] GetBinaryEntry(string name)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            var entry = this.GetEntry(name, PackageEntryType.Binary);
            if (entry == null)
                return null;
            return entry.BinaryData;
        }

        /// <summary>
        /// Gets a binary entry by name as stream.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <returns></returns>
        protected Stream GetBinaryEntryAsStream(string name)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            var entry = this.GetEntry(name, PackageEntryType.Binary);
            if (entry == null)
                return null;
            // MemoryStream(byte[]) wraps the stored array rather than copying it.
            return new MemoryStream(entry.BinaryData);
        }

        /// <summary>
        /// Adds an Xml entry.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <param name="content">Xml content.</param>
        protected void AddXmlEntry(string name, XmlBuilder content)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            ArgumentValidator.IsNotNull("content", content);
            // AddEntry throws if any entry already has this name, ignoring case and type; the
            // StringData setter then rejects a null or empty Result.
            var entry = this.AddEntry(name, PackageEntryType.Xml);
            entry.StringData = content.Result;
        }

        /// <summary>
        /// Adds an Xml entry.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <param name="content">Xml content.</param>
        /// <param name="encoding">The encoding.</param>
        protected void AddXmlEntry(string name, Stream content, Encoding encoding = null)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            ArgumentValidator.IsNotNull("content", content);
            var entry = this.AddEntry(name, PackageEntryType.Xml);
            try
            {
                // Rewinds before reading, so content must be seekable and is read in full from its
                // start.
                content.Seek(0, SeekOrigin.Begin);
                // StreamReader is created without leaveOpen, so disposing it also closes the
                // caller's content stream.
                using (var reader = new StreamReader(content, encoding ?? Encoding.UTF8))
                {
                    entry.StringData = reader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // Any failure while reading the stream is wrapped with the entry name and
                // LogId.PackageSerialization.
                throw new PackageException(GetType(), LogId.PackageSerialization, e, "Cannot create XML entry '{0}' from stream.", name);
            }
        }

        /// <summary>
        /// Adds an Xml entry.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <param name="content">Xml content.</param>
        protected void AddXmlEntry(string name, string content)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            // Unlike the stream overload, empty content is rejected here before the entry is
            // added.
            ArgumentValidator.IsNotNullOrEmpty("content", content);
            var entry = this.AddEntry(name, PackageEntryType.Xml);
            entry.StringData = content;
        }

        /// <summary>
        /// Adds a text entry.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <param name="content">Text content.</param>
        protected void AddTextEntry(string name, string content)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            ArgumentValidator.IsNotNullOrEmpty("content", content);
            var entry = this.AddEntry(name, PackageEntryType.Text);
            entry.StringData = content;
        }

        /// <summary>
        /// Adds a binary entry.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <param name="content">Binary content.</param>
        protected void AddBinaryEntry(string name, byte[] content)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            // Content is validated here and again by the BinaryData setter.
            ArgumentValidator.IsNotNullOrEmpty("content", content);
            var entry = this.AddEntry(name, PackageEntryType.Binary);
            entry.BinaryData = content;
        }

        /// <summary>
        /// Adds a binary entry from a stream.
        /// </summary>
        /// <param name="name">Entry name.</param>
        /// <param name="content">Binary content. Currently stream can only be read for now.</param>
        protected void AddBinaryEntry(string name, Stream content)
        {
            ArgumentValidator.IsNotNullOrEmpty("name", name);
            ArgumentValidator.IsNotNull("content", content);
            var entry = this.AddEntry(name, PackageEntryType.Binary);
            // Rewinds only seekable streams; a non-seekable stream is taken from its current
            // position.
            if (content.CanSeek)
                content.Position = 0;
            entry.BinaryData = content.ToArray();
        }

        /// <summary>
        /// Section of the stream that this package occupies; set by Load(Stream), Save(Stream),
        /// Load(XmlLoader), or by ContentPackages when the package is added.
        /// </summary>
        internal PackageStructure Structure
        {
            get;
            set;
        }

        internal void Load(XmlLoader loader)
        {
            int structureId;
            // The Structure attribute is the id written by Save(XmlBuilder); a missing or
            // unreadable value stops the load.
            if (!loader.ReadAttribute("Structure", out structureId))
                throw new PackageManifestException(GetType(), "Missing structure identifier.");

            // Looks the id up in the parent's table; a null result means the manifest names a
            // structure that is not registered.
            this.Structure = _parent.Structures[structureId];
            if (this.Structure == null)
                throw new PackageManifestException(GetType(), "No structure found with id {0}.", structureId);
        }

        internal void Load(BinaryReader reader)
        {
            try
            {
                // Seeks the shared stream to this package's start, so the stream must be seekable
                // and packages can be read in any order.
                reader.BaseStream.Position = Structure.StartOffset;
                // SubStream limits reading to Structure.Size bytes, and the archive is opened with
                // leaveOpen true so the outer stream stays usable for the next package.
                using (var substream = new SubStream(reader.BaseStream, Structure.Size))
                using (var zipStream = new ZipArchive(substream, ZipArchiveMode.Read, true))
                {
                    foreach (var entry in zipStream.Entries)
                    {
                        var packageEntry = new PackageEntry();
                        packageEntry.Load(entry);
                        // Keys are names without extension, so zip entries that differ only by
                        // extension, such as a.xml and a.bin, give the same key and Dictionary.Add
                        // throws.
                        _entries.Add(packageEntry.Name, packageEntry);
                    }
                }
            }
            catch (Exception e)
            {
                // Catches everything, including CommonException errors from PackageEntry.Load, and
                // wraps it with the package Type.
                throw new PackageContentException(GetType(), e, "Failed to load package '{0}' content.", Type);
            }
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("Package");
            // These two attributes are what ContentPackages.Load and Load(XmlLoader) read back.
            builder.AddAttribute("Type", Type.Identity);
            builder.AddAttribute("Structure", Structure.Id);
            builder.EndElement();
        }

        internal void Save(BinaryWriter writer)
        {
            try
            {
                // Records the current stream position as this package's start before anything is
                // written.
                Structure.RecordStart(writer.BaseStream);
                using (var entryStream = new MemoryStream())
                {
                    // The archive is built in memory with leaveOpen true; it must be disposed
                    // before ToArray so its central directory is written and the bytes form a
                    // complete zip.
                    using (var zipStream = new ZipArchive(entryStream, ZipArchiveMode.Create, true))
                    {
                        foreach (var entry in _entries.Values)
                        {
                            entry.Save(zipStream);
                        }
                    }
                    // BinaryWriter.Write(byte[]) writes the raw bytes with no length prefix, so
                    // the size is known only from RecordStart and RecordEnd.
                    writer.Write(entryStream.ToArray());
                }
                Structure.RecordEnd(writer.BaseStream);
            }
            catch (Exception e)
            {
                throw new PackageContentException(GetType(), e, "Failed to save package '{0}' content.", Type);
            }
        }

        private PackageEntry GetEntry(string name)
        {
            // Linear scan over all entries with a case-insensitive comparison; returns null when
            // nothing matches.
            return _entries.Values.FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.InvariantCultureIgnoreCase));
        }

        private PackageEntry GetEntry(string name, PackageEntryType type)
        {
            var entry = this.GetEntry(name);
            // An entry with the right name but another type counts as absent.
            if (entry != null && entry.Type == type)
                return entry;
            return null;
        }

        private PackageEntry AddEntry(string name, PackageEntryType type)
        {
            var entry = GetEntry(name);
            // The name is checked ignoring case and type; e.g. an existing Binary entry Logo
            // blocks adding an Xml entry logo.
            if (entry != null)
                throw new PackageContentException(GetType(), "Package entry '{0}' already exist.", name);

            entry = new PackageEntry(name, type);
            _entries.Add(name, entry);
            return entry;
        }

        private PackageEntry AddOrReplaceEntry(string name, PackageEntryType type)
        {
            // Returns the existing entry when name and type match, which lets repeated Save calls
            // reuse the descriptor entry.
            var entry = GetEntry(name, type);
            if (entry == null)
            {
                entry = new PackageEntry(name, type);
                _entries.Add(name, entry);
            }
            return entry;
        }

        private void RemoveEntry(string name)
        {
            // Finds the stored key ignoring case, because Dictionary.Remove compares exactly; an
            // unknown name is ignored.
            var key = _entries.Select(e => e.Key).FirstOrDefault(k => string.Equals(k, name, StringComparison.InvariantCultureIgnoreCase));
            if (key != null)
                _entries.Remove(key);
        }
    }
}
