/*
 * Buffers written bytes in memory until a write would push the buffered length past a limit, then
 * copies everything into a temporary file and carries on there. Every read, write, seek and
 * property call is forwarded to whichever stream _stream currently points at, under a lock on
 * _lock. The switch happens in CheckSize, which Write and WriteByte call before writing. It runs
 * at most once, because it nulls _memoryStream. Close disposes whichever backing stream still
 * exists and deletes the temporary file if one was created.
 */
using System.IO;

namespace ZalneZa.Repository.Replication
{
    /// <summary>
    /// LargeMemoryStream encapsulate a memorystream and when the size of the data
    /// exceeds _MaximumBuffersize it will swap the memorystream with a 
    /// temporary filestream.
    /// This stream can be used in situations where memory limits are reached by normal memorystreams
    /// but where the use of a filestream is avoided (speed->disk usage).
    /// When creating an instance of this class a default _MaximumBufferSize will be used, 
    /// by expliciting creating an instance using a given _maxSizeOfMemoryStream, 
    /// a user defined _maxSizeOfMemoryStream will be used.
    /// </summary>
    internal class LargeMemoryStream : Stream
    {
        /// <summary>
        /// 84 * 1024 = 86016 bytes, the spill limit used by the parameterless constructor.
        /// </summary>
        private const int MAXBUFFERSIZE = 84 * 1024; //84 KB
        /// <summary>
        /// Limit compared against the buffered length plus the pending write count; only the long
        /// constructor overrides the default.
        /// </summary>
        private long _maxSizeOfMemoryStream = MAXBUFFERSIZE;

        private MemoryStream _memoryStream = null;
        private FileStream _fileStream = null;

        /// <summary>
        /// The active backing stream: _memoryStream at first, _fileStream after the spill. Every
        /// forwarding member goes through this field.
        /// </summary>
        private Stream _stream = null;

        /// <summary>
        /// Set only when the spill creates a temp file; Close deletes a file only when this is not
        /// empty.
        /// </summary>
        private string _fileStreamPath = string.Empty;

        private bool _disposed = false;

        /// <summary>
        /// Single monitor object shared by all forwarding members, so each call works on one
        /// consistent _stream.
        /// </summary>
        private string _lock = string.Empty;

        public LargeMemoryStream()
        {
            _memoryStream = new MemoryStream();
            _stream = _memoryStream;
        }

        /// <summary>
        /// Same as the default constructor but with a caller-chosen limit; a limit of 0 spills on
        /// the first write of one or more bytes.
        /// </summary>
        public LargeMemoryStream(long maxSizeofMemoryStream)
        {
            _memoryStream = new MemoryStream();
            _stream = _memoryStream;
            _maxSizeOfMemoryStream = maxSizeofMemoryStream;
        }

        public long MaximumBuffersize
        {
            // Returns the MAXBUFFERSIZE constant (86016) whichever constructor was used.
            get
            {
                return MAXBUFFERSIZE;
            }
        }

        public override bool CanRead
        {
            get
            {
                bool val = false;
                lock (_lock)
                {
                    val = _stream.CanRead;
                }
                return val;
            }
        }
        public override bool CanSeek
        {
            get
            {
                bool val = false;
                lock (_lock)
                {
                    val = _stream.CanSeek;
                }
                return val;
            }
        }
        public override bool CanTimeout
        {
            get
            {
                bool val = false;
                lock (_lock)
                {
                    val = _stream.CanTimeout;
                }
                return val;
            }
        }
        public override bool CanWrite
        {
            get
            {
                bool val = false;
                lock (_lock)
                {
                    val = _stream.CanWrite;
                }
                return val;
            }
        }

        public override long Length
        {
            get
            {
                long val = 0;
                lock (_lock)
                {
                    val = _stream.Length;
                }
                return val;
            }
        }

        public override long Position
        {
            get
            {
                long val = 0;
                lock (_lock)
                {
                    val = _stream.Position;
                }
                return val;
            }
            set
            {
                lock (_lock)
                {
                    _stream.Position = value;
                }
            }
        }

        /// <summary>
        /// Closes, disposes and nulls each backing stream that is still set, then deletes the temp
        /// file if a spill happened. _stream is left referring to the disposed stream.
        /// </summary>
        public override void Close()
        {
            if (_memoryStream != null)
            {
                _memoryStream.Close();
                _memoryStream.Dispose();
                _memoryStream = null;
            }

            if (_fileStream != null)
            {
                _fileStream.Close();
                _fileStream.Dispose();
                _fileStream = null;
            }

            if (_fileStreamPath != string.Empty)
            {
                File.Delete(_fileStreamPath);
            }
        }

        /// <summary>
        /// Calls Close only on the first dispose and only when disposing is true; the flag is set
        /// in both cases.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Close();
                }
            }
            _disposed = true;

        }
        public override void Flush()
        {
            lock (_lock)
            {
                _stream.Flush();
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            long val = 0;
            lock (_lock)
            {
                val = _stream.Seek(offset, origin);
            }
            return val;
        }

        public override void SetLength(long value)
        {
            lock (_lock)
            {
                _stream.SetLength(value);
            }
        }

        public override int ReadByte()
        {
            int val = 0;
            lock (_lock)
            {
                val = _stream.ReadByte();
            }
            return val;
        }
        public override int Read(byte[] buffer, int offset, int count)
        {
            int val = 0;
            lock (_lock)
            {
                val = _stream.Read(buffer, offset, count);
            }
            return val;
        }

        public override void WriteByte(byte value)
        {
            lock (_lock)
            {
                CheckSize(1);
                _stream.WriteByte(value);
            }
        }
        /// <summary>
        /// CheckSize runs before the write so that a write crossing the limit lands entirely in the
        /// file stream.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (_lock)
            {
                CheckSize(count);
                _stream.Write(buffer, offset, count);
            }
        }

        /// <summary>
        /// Spills when buffered length plus count exceeds the limit. With the default 86016 and
        /// 86000 bytes buffered, a 20-byte write gives 86020 and triggers it, while a 16-byte write
        /// gives exactly 86016 and does not. The test uses Length, not Position, so overwriting
        /// existing bytes still counts as growth. Once _memoryStream is null the condition stays
        /// false.
        /// </summary>
        private void CheckSize(int count)
        {
            if (_memoryStream != null && ((_memoryStream.Length + count) > _maxSizeOfMemoryStream))
            {
                // GetTempFileName creates an empty, uniquely named file, and FileMode.Create opens
                // it truncated.
                _fileStreamPath = System.IO.Path.GetTempFileName();
                _fileStream = new FileStream(_fileStreamPath, FileMode.Create);

                // GetBuffer exposes the internal array, which can be longer than the data, so only
                // Length bytes are copied.
                _fileStream.Write(_memoryStream.GetBuffer(), 0, (int)_memoryStream.Length);
                // After the copy the file is positioned at its end; restoring the memory position
                // keeps the caller's next read or write at the same offset.
                _fileStream.Position = _memoryStream.Position;

                // The switch comes after the copy and position restore, so forwarding members see
                // the file only once it holds all the buffered data.
                _stream = _fileStream;

                if (_memoryStream != null)
                {
                    _memoryStream.Close();
                    _memoryStream.Dispose();
                    _memoryStream = null;
                }
            }
        }
    }
}
