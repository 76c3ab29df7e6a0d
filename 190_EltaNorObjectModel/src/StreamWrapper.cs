/*
 * Adapts a .NET Stream to the COM IStream interface, so code that reads only IStream can use it.
 * Read, Write and Seek pass straight through to the wrapped stream. They report counts and
 * positions through optional out pointers, and a caller may pass zero for any of them. Commit
 * flushes the stream, SetSize sets its length, and Stat fills in only the type and size. Revert,
 * region locking and Clone throw NotSupportedException.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace EltaNor.ObjectModel
{
    /// <summary>
    /// A report's file stream as a COM IStream, as the report converters and SetStream(IStream) read it.
    /// </summary>
    public class StreamWrapper : IStream
    {
        private readonly Stream stream;

        public StreamWrapper(Stream _stream)
        {
            stream = _stream;
        }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            // The buffer is always filled from its start; near the end of the stream fewer than cb
            // bytes are read, and that smaller count is reported.
            int read = stream.Read(pv, 0, cb);
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt32(pcbRead, read);
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            stream.Write(pv, 0, cb);
            // cb is reported as written because Stream.Write either writes every byte or throws.
            if (pcbWritten != IntPtr.Zero)
                Marshal.WriteInt32(pcbWritten, cb);
        }

        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            // The cast relies on the COM seek origins 0, 1 and 2 having the same values as
            // SeekOrigin Begin, Current and End.
            long position = stream.Seek(dlibMove, (SeekOrigin)dwOrigin);
            if (plibNewPosition != IntPtr.Zero)
                Marshal.WriteInt64(plibNewPosition, position);
        }

        public void SetSize(long libNewSize)
        {
            stream.SetLength(libNewSize);
        }

        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten)
        {
            // This is a single read of up to cb bytes, and exactly the bytes read are passed on,
            // so both counts are equal; for example, cb 4096 with 1000 bytes left copies and
            // reports 1000.
            byte[] buffer = new byte[cb];
            int read = stream.Read(buffer, 0, (int)cb);
            pstm.Write(buffer, read, IntPtr.Zero);
            if (pcbRead != IntPtr.Zero)
                Marshal.WriteInt64(pcbRead, read);
            if (pcbWritten != IntPtr.Zero)
                Marshal.WriteInt64(pcbWritten, read);
        }

        public void Commit(int grfCommitFlags)
        {
            stream.Flush();
        }

        public void Revert()
        {
            throw new NotSupportedException();
        }

        public void LockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        public void UnlockRegion(long libOffset, long cb, int dwLockType)
        {
            throw new NotSupportedException();
        }

        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            // Type 2 is STGTY_STREAM; the name, times and other fields keep their default values.
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG { type = 2, cbSize = stream.Length };
        }

        public void Clone(out IStream ppstm)
        {
            throw new NotSupportedException();
        }
    }
}
