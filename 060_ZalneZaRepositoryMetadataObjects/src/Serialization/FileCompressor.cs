/*
 * Writes named byte arrays as entries of a zip archive created over the given output stream. Each
 * Add creates one entry and writes the whole array to it. The archive is finished only when
 * Dispose disposes it, which by the ZipArchive defaults also closes the output stream.
 */
namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using ZalneZa.Common.Validation;

    public class FileCompressor : IDisposable
    {
        private ZipArchive _archive;

        public FileCompressor(Stream outputStream)
        {
            _archive = new ZipArchive(outputStream, ZipArchiveMode.Create);
        }

        public void Add(IEnumerable<KeyValuePair<string, byte[]>> files)
        {
            ArgumentValidator.IsNotNull(nameof(files), files);

            foreach (var item in files)
            {
                Add(item.Key, item.Value);
            }
        }

        public void Add(string fileName, byte[] data)
        {
            var entry = _archive.CreateEntry(fileName);

            using (var fileData = entry.Open())
            {
                fileData.Write(data, 0, data.Length);
            }
        }

        public void Dispose()
        {
            // A repeated Dispose finds the field null and does nothing.
            if (_archive != null)
            {
                this._archive.Dispose();
                this._archive = null;
            }
        }
    }
}
