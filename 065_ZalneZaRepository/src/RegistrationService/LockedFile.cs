/*
 * Holds a file open for reading and writing for the object's whole lifetime, while other processes
 * may only read it. Each call reads or replaces the entire content as UTF-16 text. A FileStream
 * subclass turns Close into a flush, so the StreamReader and StreamWriter created per call can be
 * disposed without closing the shared handle. Dispose is the only path that really closes the
 * handle.
 */
namespace ZalneZa.Repository.RegistrationService
{
    using System;
    using System.IO;
    using System.Text;

    internal sealed class LockedFile : IDisposable
    {
        private class StreamWrapper : FileStream
        {
            public StreamWrapper(string file, FileMode mode, FileAccess access, FileShare share) : base(file, mode, access, share)
            {
            }

            public override void Close()
            {
                // do not close the stream
                Flush();
            }

            /// <summary>
            /// Closes the handle: Stream.Dispose goes through the Close above, which keeps it open.
            /// </summary>
            public void Release()
            {
                base.Close();
            }
        }

        private StreamWrapper _stream;

        /// <summary>
        /// IsNew must be worked out before opening, because OpenOrCreate creates the file when it
        /// is missing.
        /// </summary>
        public LockedFile(string file)
        {
            IsNew = !System.IO.File.Exists(file);
            _stream = new StreamWrapper(file, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
        }

        public bool IsNew
        {
            get;
            private set;
        }

        public string Read()
        {
            // Rewinds first, because an earlier Read or Write leaves the position at the end.
            _stream.Seek(0, SeekOrigin.Begin);
            using (StreamReader reader = new StreamReader(_stream, Encoding.Unicode))
            {
                return reader.ReadToEnd();
            }
        }

        public void Write(string content)
        {
            // Truncating first stops a shorter new content from leaving the tail of the old one
            // behind.
            _stream.SetLength(0);
            using (StreamWriter writer = new StreamWriter(_stream, Encoding.Unicode))
            {
                writer.Write(content);
            }

            _stream.Flush();
            IsNew = false;
        }

        /// <summary>
        /// Setting the field to null makes a second Dispose a no-op.
        /// </summary>
        public void Dispose()
        {
            if (_stream != null)
            {
                // Close here only flushes; Release closes the handle.
                _stream.Close();
                _stream.Release();
                _stream = null;
            }
        }
    }
}
