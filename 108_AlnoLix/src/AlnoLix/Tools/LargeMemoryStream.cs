/*
 * Acts as a stream that keeps its data in memory until a write would make the memory buffer longer
 * than a threshold. It then moves the bytes to a temporary file and carries on there. Every Stream
 * member forwards, under a shared lock, to m_Stream, which points first at the MemoryStream and
 * after the switch at the FileStream. Close releases whichever stream exists and deletes the
 * temporary file.
 */
using System;
using System.IO;

namespace AlnoLix.Tools

{
    public class LargeMemoryStream : Stream
    {

        #region Fields
        /// <summary>
        /// 84 * 1024 = 86016 bytes, the default threshold.
        /// </summary>
        private const int MAXBUFFERSIZE = 84 * 1024;
        private MemoryStream m_MemoryStream;
        private FileStream m_FileStream;
        /// <summary>
        /// Current target of all reads, writes and seeks; CheckSize swaps it from memory to file.
        /// </summary>
        private Stream m_Stream;

        private long m_MaxSizeOfMemoryStream = MAXBUFFERSIZE;
        /// <summary>
        /// Stays empty until CheckSize creates a temporary file; Close uses this to decide whether
        /// to delete one.
        /// </summary>
        private string m_FileStreamPath = String.Empty;

        private string m_Lock = String.Empty;

        private bool disposed = false;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Returns the constant default even when the constructor was given another threshold.
        /// </summary>
        public long MaximumBuffersize
        {
            get
            {
                return MAXBUFFERSIZE;
            }
        }

        #region Stream Impl.
        public override bool CanRead
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Stream.CanRead;
                }
            }
        }

        public override bool CanSeek
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Stream.CanSeek;
                }
            }
        }
        public override bool CanTimeout
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Stream.CanTimeout;
                }
            }
        }
        public override bool CanWrite
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Stream.CanWrite;
                }
            }
        }
        public override long Length
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Stream.Length;
                }
            }
        }
        public override long Position
        {
            get
            {
                lock (m_Lock)
                {
                    return m_Stream.Position;
                }
            }
            set
            {
                lock (m_Lock)
                {
                    m_Stream.Position = value;
                }
            }
        }
        #endregion Stream Impl.
        #endregion Properties

        #region CTOR
        public LargeMemoryStream()
        {
            m_MemoryStream = new MemoryStream();
            m_Stream = m_MemoryStream;
        }

        /// <summary>
        /// A threshold of 0 sends the first write of one or more bytes to a file, while zero-byte
        /// writes never switch.
        /// </summary>
        public LargeMemoryStream(long maxSizeofMemoryStream)
        {
            m_MemoryStream = new MemoryStream();
            m_Stream = m_MemoryStream;
            m_MaxSizeOfMemoryStream = maxSizeofMemoryStream;
        }
        #endregion CTOR

        #region Methods

        #region Stream Impl.
        /// <summary>
        /// Interface implementation
        /// </summary>        
        public override void Close()
        {
            if (m_MemoryStream != null)
            {
                m_MemoryStream.Close();
                m_MemoryStream.Dispose();
                m_MemoryStream = null;
            }
            if (m_FileStream != null)
            {
                m_FileStream.Close();
                m_FileStream.Dispose();
                m_FileStream = null;
            }

            // Runs after the FileStream is closed, so the file is no longer held open when it is
            // deleted.
            if (m_FileStreamPath != string.Empty)
            {
                File.Delete(m_FileStreamPath);
            }
        }

        

        /// <summary>
        /// The disposed flag makes a second Dispose a no-op. Close runs only on explicit disposal,
        /// not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    //We call Close() rather than Dispose() as it makes it obvious that it has something to do with I/O, and we're aiming here at being compatible with code using older versions of .NET.
                    Close();
                }
            }
            disposed = true;
        }

        /// <summary>
        /// Interface implementation
        /// </summary>
        public override void Flush()
        {
            lock (m_Lock)
            {
                m_Stream.Flush();
            }
        }

        /// <summary>
        /// Interface implementation
        /// </summary>        
        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            lock (m_Lock)
            {
                return m_Stream.Seek(offset, origin);
            }
        }

        /// <summary>        
        /// Interface implementation
        /// </summary>        
        public override void SetLength(long value)
        {
            lock (m_Lock)
            {
                m_Stream.SetLength(value);
            }
        }

        /// <summary>
        /// Interface implementation
        /// </summary>        
        public override int ReadByte()
        {
            lock (m_Lock)
            {
                return m_Stream.ReadByte();
            }
        }

        /// <summary>
        /// Interface implementation       
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="count"></param>
        /// <returns></returns>                
        public override int Read(byte[] buffer, int offset, int count)
        {
            lock (m_Lock)
            {
                return m_Stream.Read(buffer, offset, count);
            }
        }

        public override void WriteByte(byte value)
        {
            lock (m_Lock)
            {
                // The check runs before writing, so the switch to the file happens before the byte
                // that would exceed the threshold.
                CheckSize(1);
                m_Stream.WriteByte(value);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            lock (m_Lock)
            {
                CheckSize(count);
                m_Stream.Write(buffer, offset, count);
            }
        }
        #endregion Stream Impl.
        /// <summary>
        /// Compares Length plus count with the threshold, not Position, so overwriting existing
        /// bytes can also trigger the switch. At threshold 86016 and length 86000, a write of 20
        /// gives 86020 and moves to a file, while a write of 16 stays in memory. After the switch
        /// m_MemoryStream is null, so the file grows with no further check.
        /// </summary>
        private void CheckSize(int count)
        {
            if (m_MemoryStream != null && (m_MemoryStream.Length + count > m_MaxSizeOfMemoryStream))
            {
                m_FileStreamPath = Path.GetTempFileName();
                m_FileStream = new FileStream(m_FileStreamPath, FileMode.Create);
                // GetBuffer may be longer than the data, so only Length bytes are copied. The
                // position is then restored so the pending write lands at the same offset.
                m_FileStream.Write(m_MemoryStream.GetBuffer(), 0, (int)m_MemoryStream.Length);
                m_FileStream.Position = m_MemoryStream.Position;

                m_Stream = m_FileStream;

                if (m_MemoryStream != null)
                {
                    m_MemoryStream.Close();
                    m_MemoryStream.Dispose();
                    m_MemoryStream = null;
                }
            }
        }
        #endregion Methods
    }
}
