/*
 * Reads a zip archive from a stream, either visiting every entry with a callback, collecting all
 * entries as name and byte pairs, or extracting one entry by name. IsArchive is a separate check
 * that tells whether a stream opens as a zip and leaves its position at the start.
 */
namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using ZalneZa.Common.Extenders;
    using ZalneZa.Common.Validation;

    internal class FileDecompressor : IDisposable
    {
        private ZipArchive _archive;

        public FileDecompressor(Stream data)
        {
            ArgumentValidator.IsNotNull(nameof(data), data);

            _archive = new ZipArchive(data, ZipArchiveMode.Read);
        }

        public void ForEachEntry(Action<string, Stream> action)
        {
            foreach (var entry in _archive.Entries)
            {
                using (var stream = entry.Open())
                {
                    // The callback gets the entry's Name, its last path segment, so Data/x arrives
                    // as x; the stream is disposed when the callback returns.
                    action(entry.Name, stream);
                }
            }
        }

        public IEnumerable<KeyValuePair<string, byte[]>> Unzip()
        {
            var files = new List<KeyValuePair<string, byte[]>>();

            ForEachEntry((fileName, stream) =>
            {
                files.Add(new KeyValuePair<string, byte[]>(fileName, stream.ToArray()));
            });

            return files;
        }

        public byte[] UnzipEntry(string entryName)
        {
            // GetEntry matches the full path inside the archive, unlike the short names
            // ForEachEntry passes.
            var entry = _archive.GetEntry(entryName);

            using (var stream = entry.Open())
            {
                return stream.ToArray();
            }
        }

        public void Dispose()
        {
            if (_archive != null)
            {
                this._archive.Dispose();
                this._archive = null;
            }
        }

        public static bool IsArchive(Stream input)
        {
            try
            {
                input.Position = 0;

                // The zip opens over a copy, since disposing a ZipArchive built this way would
                // also close the caller's stream.
                using (var data = new MemoryStream(input.ToArray()))
                using (var zip = new ZipArchive(data, ZipArchiveMode.Read))
                {
                    // just using
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                input.Position = 0;
            }
        }
    }
}
