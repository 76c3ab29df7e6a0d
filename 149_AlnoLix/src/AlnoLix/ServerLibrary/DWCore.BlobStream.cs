/*
 * Wraps a database large object (IDatabaseLOB) as a forward-only Stream that moves data in chunks.
 * The BlobAccess value fixed in the constructor picks the direction. With BlobAccess.Write the
 * stream pulls chunks through ReadCunk and serves Read and ReadByte from them. With
 * BlobAccess.Read it gathers the bytes of Write and WriteByte in a fixed buffer and pushes each
 * full buffer through WriteChunk. m_Buffer, m_BufferOffset and m_Offset are the state all these
 * paths share. Flush pushes a partly filled buffer, and Close, also reached through Dispose,
 * flushes before closing the LOB so trailing bytes are not lost.
 */
using System;
using System.IO;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.ServerAPI.Provider;

namespace AlnoLix.ServerLibrary
{
    public class BlobStream : Stream
    {
        /// <summary>
        /// Chunk cap for both directions: the constructor gives it to the LOB as the largest chunk
        /// a read may return, and in Read access it is the size of the gathering buffer, so every
        /// push from Write or WriteByte sends exactly this many bytes.
        /// </summary>
        private const int MAX_CHUNK_SIZE = 86016;
        private const string CLASS_NAME = "BlobStream";

        /// <summary>
        /// Set to null by Close, which makes a second Close do nothing.
        /// </summary>
        private IDatabaseLOB m_IDatabaseLOB = null;
        /// <summary>
        /// Read and ReadByte require BlobAccess.Write, Write and WriteByte require BlobAccess.Read,
        /// and CanRead and CanWrite report this same pairing.
        /// </summary>
        private BlobAccess m_BlobAccess;

        // amount that has currently been read from the connector in read mode or that has been
        // written to the connector in write mode
        private long m_Offset = 0;

        // buffer to speed up read and write accesses
        private byte[] m_Buffer = null;
        /// <summary>
        /// Index of the next unread byte in the current chunk (Write access) or of the next free
        /// slot in the gathering buffer (Read access); it stays between 0 and m_Buffer.Length and
        /// drops to 0 whenever a chunk is fetched or pushed.
        /// </summary>
        private int m_BufferOffset = 0;
        
        // boolean to find if the current stream class is disposed or not
        private bool disposed = false;

        /// <summary>
        /// In Write access m_Buffer stays null so the first Read or ReadByte fetches the first
        /// chunk on demand; in Read access the whole buffer is allocated here because Write and
        /// WriteByte index it without a null check.
        /// </summary>
        internal BlobStream(IDatabaseLOB databaseLob, BlobAccess access)
        {
            this.m_IDatabaseLOB = databaseLob;
            this.m_IDatabaseLOB.SetMaxChunkSizeForRead(BlobStream.MAX_CHUNK_SIZE);
            this.m_BlobAccess = access;

            switch (this.m_BlobAccess)
            {
                case BlobAccess.Write:
                    m_Buffer = null;
                    m_BufferOffset = 0;
                    break;
                case BlobAccess.Read:
                    m_Buffer = new byte[BlobStream.MAX_CHUNK_SIZE];
                    m_BufferOffset = 0;
                    break;
            }
        }

        public override bool CanRead
        {
            get { return this.m_BlobAccess == BlobAccess.Write; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanTimeout
        {
            get { return true; }
        }

        public override bool CanWrite
        {
            get { return m_BlobAccess == BlobAccess.Read; }
        }

        public override long Length
        {
            // In Read access this counts the bytes accepted so far, pushed plus buffered: after
            // one full chunk and 10 more bytes it is 86016 + 10 = 86026. In Write access the LOB
            // is asked.
            get
            {
                if (m_BlobAccess == BlobAccess.Read)
                    return m_Offset + this.m_BufferOffset;
                else
                    return this.m_IDatabaseLOB.GetReadLength();
            }
        }

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override void Close()
        {
            if (m_IDatabaseLOB != null)
            {
                // Must run before the LOB is closed, or bytes still sitting in a partly filled
                // buffer would never be written.
                Flush();

                this.m_IDatabaseLOB.Close();
                this.m_IDatabaseLOB = null;
            }
        }

        /// <summary>
        /// Only the first call with disposing true reaches Close. The flag is set even when
        /// disposing is false, so later Read, Write or Flush calls throw ObjectDisposedException.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    this.Close();
                }
            }
            disposed = true;
        }

        public override void Flush()
        {
            if (disposed)
            {
                throw new ObjectDisposedException(CLASS_NAME);
            }
            else
            {
                if (this.m_BlobAccess == BlobAccess.Read)
                {
                    // Only the filled prefix goes into an exact-size array, so the last chunk can
                    // be shorter than MAX_CHUNK_SIZE: 500 buffered bytes leave as a 500-byte
                    // chunk. In Write access Flush does nothing.
                    if (this.m_BufferOffset > 0)
                    {
                        byte[] b = new byte[this.m_BufferOffset];
                        Array.Copy(this.m_Buffer, b, this.m_BufferOffset);

                        this.m_IDatabaseLOB.WriteChunk(b);
                        this.m_Offset += this.m_BufferOffset;
                        this.m_BufferOffset = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Arguments are checked before any LOB access, and the access check comes last, so a null
        /// buffer reports ArgumentNullException even on a stream of the wrong direction.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (disposed)
            {
            	throw new ObjectDisposedException(CLASS_NAME);
            }
            else
            {
                if (buffer == null)
                {
                    throw new ArgumentNullException("buffer");
                }
                else if (offset < 0)
                {
                    throw new ArgumentOutOfRangeException("offset");
                }
                else if (count < 0)
                {
                    throw new ArgumentOutOfRangeException("count");
                }
                else if (offset + count > buffer.Length)
                {
                    throw new ArgumentException("buffer is too short");
                }
                else if (this.m_BlobAccess != BlobAccess.Write)
                {
                    throw new NotSupportedException();
                }

                try
                {
                    // Read next

                    if (this.m_Buffer == null)
                    {
                        // First call only: the first chunk is fetched here. An empty chunk means
                        // the LOB has no data, and the method then falls through to return 0.
                        this.m_Buffer = this.m_IDatabaseLOB.ReadCunk();
                        this.m_BufferOffset = 0;
                    }

                    // control output
                    if (this.m_Buffer.Length > 0)
                    {
                        int totalRead = 0;
                        int remaining = count;

                        int offsetBuffer = offset;

                        do
                        {
                            // When the request is larger than what is left of the chunk, the rest
                            // of the chunk is copied and the next chunk is fetched. Example: count
                            // 10 with 4 bytes left copies 4, fetches, and the next pass copies the
                            // remaining 6.
                            if (remaining > (this.m_Buffer.Length - this.m_BufferOffset))
                            {
                                int currentRead = this.m_Buffer.Length - this.m_BufferOffset;
                                totalRead += currentRead;
                                remaining = count - totalRead;

                                Array.Copy(this.m_Buffer, this.m_BufferOffset, buffer, offsetBuffer, currentRead);
                                offsetBuffer += currentRead;

                                // An empty chunk here ends the loop, leaving totalRead below
                                // count.
                                this.m_Buffer = this.m_IDatabaseLOB.ReadCunk();

                                this.m_Offset += m_Buffer.Length;
                                this.m_BufferOffset = 0;
                            }
                            else
                            {
                                totalRead = count;

                                Array.Copy(this.m_Buffer, this.m_BufferOffset, buffer, offsetBuffer, remaining);
                                this.m_BufferOffset += remaining;

                                // A chunk drained exactly is replaced at once, so the next call
                                // finds either fresh data or the empty end-of-data chunk.
                                if (this.m_BufferOffset == this.m_Buffer.Length)
                                {
                                    this.m_Buffer = this.m_IDatabaseLOB.ReadCunk();
                                    this.m_Offset += m_Buffer.Length;
                                    this.m_BufferOffset = 0;
                                }
                            }
                        }
                        while (this.m_Buffer.Length != 0 && totalRead != count);

                        // Less than count only when the LOB ran out during this call; a later call
                        // then returns 0.
                        return totalRead;
                    }
                }
                catch (Exception ex)
                {
                    // Any failure from the LOB or the copies, including Array.Copy errors, reaches
                    // callers as an IOException with the original as inner exception.
                    throw new IOException(ex.Message, ex);
                }

                return 0;
            }
        }

        /// <summary>
        /// The direction check comes before the disposed check. The result is the byte widened to
        /// 0–255, or -1 once the chunk source returns an empty chunk.
        /// </summary>
        public override int ReadByte()
        {
            if (m_BlobAccess != BlobAccess.Write)
            {
                throw new NotSupportedException();
            }
            else
            {
                if (disposed)
                {
                    throw new ObjectDisposedException(CLASS_NAME);
                }
                else
                {
                    try
                    {
                        if (this.m_Buffer == null)
                        {
                            this.m_Buffer = this.m_IDatabaseLOB.ReadCunk();
                            this.m_BufferOffset = 0;
                        }

                        if (this.m_Buffer.Length > 0)
                        {
                            byte value = this.m_Buffer[this.m_BufferOffset];

                            this.m_BufferOffset++;

                            // Read next 
                            if (this.m_BufferOffset == this.m_Buffer.Length)
                            {
                                this.m_Buffer = this.m_IDatabaseLOB.ReadCunk();
                                this.m_Offset += this.m_Buffer.Length;
                                this.m_BufferOffset = 0;
                            }

                            return Convert.ToUInt16(value);
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new IOException(ex.Message, ex);
                    }

                    return -1;
                }
            }
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Bytes are copied into the gathering buffer, and each time it fills it is pushed as one
        /// chunk. A count of 0 writes nothing.
        /// </summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (disposed)
            {
                throw new ObjectDisposedException(CLASS_NAME);
            }
            else
            {
                if (buffer == null)
                {
                    throw new ArgumentNullException("buffer");
                }
                else if (offset < 0)
                {
                    throw new ArgumentOutOfRangeException("offset");
                }
                else if (count < 0)
                {
                    throw new ArgumentOutOfRangeException("count");
                }
                else if (offset + count > buffer.Length)
                {
                    throw new ArgumentException("buffer is not long enough");
                }
                else if (this.m_BlobAccess != BlobAccess.Read)
                {
                    throw new NotSupportedException();
                }

                if (count > 0)
                {
                    try
                    {
                        int remaining = count;
                        int offsetBuffer = offset;

                        do
                        {
                            // A strict less-than: a request that exactly fills the free space
                            // takes the else branch and causes a push. Example: offset 86000 and
                            // 50 bytes fill 16 slots and push, then the next pass copies 34 bytes,
                            // leaving the offset at 34.
                            if (remaining < (this.m_Buffer.Length - this.m_BufferOffset))
                            {
                                Array.Copy(buffer, offsetBuffer, this.m_Buffer, this.m_BufferOffset, remaining);
                                this.m_BufferOffset += remaining;
                                remaining = 0;
                            }
                            else
                            {
                                int count2 = this.m_Buffer.Length - this.m_BufferOffset;
                                Array.Copy(buffer, offsetBuffer, this.m_Buffer, this.m_BufferOffset, count2);
                                this.m_BufferOffset += count2;
                                remaining -= count2;
                                offsetBuffer += count2;
                            }

                            // The whole array is handed to WriteChunk and then refilled from index
                            // 0.
                            if (this.m_BufferOffset == this.m_Buffer.Length)
                            {
                                this.m_IDatabaseLOB.WriteChunk(this.m_Buffer);
                                this.m_Offset += this.m_Buffer.Length;
                                this.m_BufferOffset = 0;
                            }
                        } while (remaining != 0);
                    }
                    catch (Exception ex)
                    {
                        throw new IOException(ex.Message, ex);
                    }
                }
            }
        }

        /// <summary>
        /// The byte goes into the buffer allocated by the constructor, and a full buffer is pushed
        /// exactly as in Write.
        /// </summary>
        public override void WriteByte(byte value)
        {
            if (disposed)
            {
            	throw new ObjectDisposedException(CLASS_NAME);
            }
            else
            {
                if (m_BlobAccess != BlobAccess.Read)
                {
                    throw new NotSupportedException();
                }
                else
                {
                    try
                    {
                        this.m_Buffer[this.m_BufferOffset] = value;

                        this.m_BufferOffset++;

                        if (this.m_BufferOffset == this.m_Buffer.Length)
                        {
                            this.m_IDatabaseLOB.WriteChunk(this.m_Buffer);
                            this.m_Offset += this.m_Buffer.Length;
                            this.m_BufferOffset = 0;
                        }
                    }
                    catch (Exception ex)
                    {
                        throw new IOException(ex.Message, ex);
                    }
                }
            }
        }
    }
}
