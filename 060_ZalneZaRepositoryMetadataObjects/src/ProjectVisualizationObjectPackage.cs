/*
 * Reads and writes a visualization package, which is a ZIP archive that must hold a manifest.xml
 * entry and a thumbnail.png entry. The file and byte-array overloads of Load pass their data to
 * the stream overload. That overload parses the manifest, checks that the thumbnail decodes as an
 * image, and then keeps the bytes of the whole archive as MainStream. Save(string) passes the work
 * to Save(Stream), which takes MainStream as the base archive, replaces or adds the two entries
 * from Manifest and Thumbnail, and writes the result out. Errors surface as
 * ProjectVisualizationObjectFormatException, except file open or write failures, which become
 * CommonException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents the visual project objects data package.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public sealed class ProjectVisualizationObjectPackage
    {
        /// <summary>
        /// Gets or sets the manifest.
        /// </summary>
        /// <value>
        /// The manifest.
        /// </value>
        public ProjectVisualizationObjectManifest Manifest { get; set; }

        /// <summary>
        /// Gets or sets the thumbnail.
        /// </summary>
        /// <value>
        /// The thumbnail.
        /// </value>
        public byte[] Thumbnail { get; set; }

        /// <summary>
        /// Gets or sets the main stream.
        /// </summary>
        /// <value>
        /// The main stream.
        /// </value>
        public byte[] MainStream { get; set; }

        /// <summary>
        /// Loads the package from the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <exception cref="CommonException"></exception>
        public void Load(string fileName)
        {
            ArgumentValidator.IsNotNullOrEmpty("fileName", fileName);
            Stream file;
            try
            {
                // Only the open is guarded here, so errors while reading the opened file come out
                // of Load(Stream) as format exceptions, not CommonException.
                file = File.OpenRead(fileName);
            }
            catch (Exception ex)
            {
                throw new CommonException(GetType(), ex,
                    Strings_Exceptions.Exp_LoadVisualizationObject_ErrorReadingFile);
            }
            // Load(Stream) leaves the stream open, so this using is what closes the file.
            using (file)
                Load(file);
        }

        /// <summary>
        /// Loads the package from the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void Load(byte[] data)
        {
            ArgumentValidator.IsNotNullOrEmpty("data", data);
            using (var memoryStream = new MemoryStream(data))
                Load(memoryStream);
        }

        /// <summary>
        /// Loads the package from the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <exception cref="CommonException"></exception>
        public void Load(Stream stream)
        {
            ArgumentValidator.IsNotNull("stream", stream);
            try
            {
                // leaveOpen is true so the stream survives the archive's disposal and can be
                // rewound below to copy the raw archive bytes.
                using (var archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
                {
                    // Matches on Name, the entry's file name without its folder path, ignoring
                    // case, so a manifest.xml inside a subfolder is accepted too; the first match
                    // wins.
                    var manifestEntry = archive.Entries.FirstOrDefault(e =>
                        string.Equals(e.Name, "manifest.xml", StringComparison.InvariantCultureIgnoreCase));
                    if (manifestEntry == null)
                        throw new ProjectVisualizationObjectFormatException(GetType(),
                            Strings_Exceptions.Exp_LoadVisualizationObject_MissingManifestFile, "manifest.xml");
                    // Byte order mark detection is on, so the UTF-16 manifest that Save writes
                    // with a BOM is read back correctly.
                    using (var manifestReader = new StreamReader(manifestEntry.Open(), true))
                    {
                        var manifest = new ProjectVisualizationObjectManifest();
                        manifest.Load(manifestReader.ReadToEnd(), true);
                        // Manifest is assigned only after the manifest loads, but it stays set if
                        // the thumbnail checks below then fail.
                        Manifest = manifest;
                    }
                    var thumbnailEntry = archive.Entries.FirstOrDefault(e =>
                        string.Equals(e.Name, "thumbnail.png", StringComparison.InvariantCultureIgnoreCase));
                    if (thumbnailEntry == null)
                        throw new ProjectVisualizationObjectFormatException(GetType(),
                            Strings_Exceptions.Exp_LoadVisualizationObject_MissingThumbnailFile, "thumbnail.png");
                    using (var thumbnailReader = new BinaryReader(thumbnailEntry.Open()))
                    {
                        // Length is the entry's uncompressed size, so the whole image is read in
                        // one call.
                        Thumbnail = thumbnailReader.ReadBytes((int) thumbnailEntry.Length);
                        try
                        {
                            // The decoded image is discarded; this only proves the bytes form a
                            // readable image, and any decoding error becomes the invalid-thumbnail
                            // exception.
                            Image.FromStream(new MemoryStream(Thumbnail));
                        }
                        catch
                        {
                            throw new ProjectVisualizationObjectFormatException(GetType(),
                                Strings_Exceptions.Exp_LoadVisualizationObject_InvalidThumbnailImage);
                        }
                    }
                }
                // The stream must be seekable. MainStream receives the entire archive from offset
                // 0, manifest and thumbnail included, and Save later reuses it as its base
                // archive.
                stream.Seek(0, SeekOrigin.Begin);
                using (var mainReader = new BinaryReader(stream, Encoding.Unicode, true))
                    MainStream = mainReader.ReadBytes((int) stream.Length);
            }
            catch (ProjectVisualizationObjectFormatException)
            {
                // Format errors raised above pass through unchanged instead of being wrapped by
                // the general handler below.
                throw;
            }
            catch (Exception ex)
            {
                throw new ProjectVisualizationObjectFormatException(GetType(),
                    ex, Strings_Exceptions.Exp_LoadVisualizationObject_Fail);
            }
        }

        /// <summary>
        /// Saves the package to the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <exception cref="ProjectVisualizationObjectFormatException"></exception>
        /// <exception cref="CommonException"></exception>
        public void Save(string fileName)
        {
            ArgumentValidator.IsNotNullOrEmpty("fileName", fileName);
            try
            {
                using (var file = File.OpenWrite(fileName))
                {
                    // File.OpenWrite does not truncate an existing file, so without this a package
                    // shorter than the old file would leave stale trailing bytes.
                    file.SetLength(0);
                    Save(file);
                }
            }
            catch (ProjectVisualizationObjectFormatException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure, including the open itself, is reported with the file name.
                throw new CommonException(GetType(), ex,
                    Strings_Exceptions.Exp_SaveVisualizationObject_ErrorWritingFile, fileName);
            }
        }

        /// <summary>
        /// Saves the package to the specified stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <exception cref="ProjectVisualizationObjectFormatException"></exception>
        public void Save(Stream stream)
        {
            ArgumentValidator.IsNotNull("stream", stream);
            // The checks run in this order, so when several parts are missing only the MainStream
            // error is reported.
            if (MainStream == null)
                throw new ProjectVisualizationObjectFormatException(GetType(),
                    Strings_Exceptions.Exp_SaveVisualizationObject_MissingMainStream);
            if (Manifest == null)
                throw new ProjectVisualizationObjectFormatException(GetType(),
                    Strings_Exceptions.Exp_SaveVisualizationObject_MissingManifest);
            if (Thumbnail == null)
                throw new ProjectVisualizationObjectFormatException(GetType(),
                    Strings_Exceptions.Exp_SaveVisualizationObject_MissingThumbnail);
            try
            {
                // MainStream must itself be a valid ZIP archive because it is reopened in Update
                // mode; its other entries are carried over into the output.
                using (var memWrite = new MemoryStream())
                {
                    memWrite.Write(MainStream, 0, MainStream.Length);
                    memWrite.Seek(0, SeekOrigin.Begin);
                    using (var archive = new ZipArchive(memWrite, ZipArchiveMode.Update, true))
                    {
                        // GetEntry matches the exact, case-sensitive full name, unlike the lookup
                        // in Load; without a match a new root-level entry is created.
                        var manifestEntry = archive.GetEntry("manifest.xml") ?? archive.CreateEntry("manifest.xml");
                        // Encoding.Unicode writes the manifest as UTF-16 with a byte order mark.
                        using (var manifestWriter = new StreamWriter(manifestEntry.Open(), Encoding.Unicode))
                            manifestWriter.Write(Manifest.Save());
                        var thumbEntry = archive.GetEntry("thumbnail.png") ?? archive.CreateEntry("thumbnail.png");
                        using (var thumbWriter = new BinaryWriter(thumbEntry.Open()))
                            thumbWriter.Write(Thumbnail);
                    }
                    // The archive is disposed before this point, which writes its central
                    // directory into memWrite. The copy is bounded by Length because GetBuffer can
                    // return a larger array than the data, and leaveOpen keeps the caller's stream
                    // open.
                    using (var mainWriter = new BinaryWriter(stream, Encoding.Unicode, true))
                        mainWriter.Write(memWrite.GetBuffer(), 0, (int) memWrite.Length);
                }
            }
            catch (ProjectVisualizationObjectFormatException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new ProjectVisualizationObjectFormatException(GetType(),
                    ex, Strings_Exceptions.Exp_SaveVisualizationObject_Fail);
            }
        }
    }
}
