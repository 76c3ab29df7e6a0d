/*
 * Presents a fixed-capacity ring buffer as an ordinary Stream over any seekable backing stream
 * sized one byte above the capacity. That spare slot's actual index, the break, holds no data, and
 * the oldest byte follows it, so perceived position p lies at actual break + 1 + p, wrapped at the
 * backing length. Write splits at the backing end, overwrites the oldest bytes once full and moves
 * the break past new data. Read, Seek and Position translate through the same mapping. SetLength
 * and Clear reset all state, and the public Test methods check the class against a 10-byte buffer.
 */
using System;
using System.IO;

using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.IO
{
	public class CircularStream : Stream
	{
		/// <summary>
		/// Rejects a null or non-seekable stream; SetLength then resizes the backing stream to
		/// nMaxLength + 1 and clears the state, so any bytes already in it are treated as empty.
		/// </summary>
		public CircularStream ( Stream stream, long nMaxLength )
		{
			if (stream == null)
			{
				throw new ArgumentNullException("stream");
			}
			else if (!stream.CanSeek)
			{
				throw new ArgumentException("stream", "The stream must support seeking.");
			}
			else
			{
				m_stream = stream;
				SetLength(nMaxLength);
			}
		}

		public override bool CanRead
		{
			get	{	return m_stream.CanRead;	}
		}

		public override bool CanSeek
		{
			get	{	return m_stream.CanSeek;	}
		}

		public override bool CanWrite
		{
			get	{	return m_stream.CanWrite;	}
		}

		/// <summary>
		/// Counts only data bytes: it grows with each write until the buffer is full and then stays
		/// at MaxLength, because the break slot is excluded.
		/// </summary>
		public override long Length
		{
			get	{	return m_nPerceivedCircularLength_B;	}
		}

		public long MaxLength
		{
			get	{	return m_nPerceivedMaxLength_B;	}
		}

		/// <summary>
		/// Reported as an offset from the oldest byte, so after the buffer wraps, Position 0 is not
		/// the backing stream's offset 0.
		/// </summary>
		public override long Position 
		{
			get
			{
				long result = ActualToPerceivedPosition(m_stream.Position);
				return result;
			}

			// Unlike Seek, the setter does not clamp: a negative value or one past Length makes
			// PerceivedToActualPosition throw before the backing stream moves.
			set
			{
				long nActualPosition = PerceivedToActualPosition(value);
				m_stream.Seek(nActualPosition, SeekOrigin.Begin);
				m_bEOF = false;
			}
		}

		/// <summary>
		/// Once a read has reached the end of the data, m_bEOF makes every later read return 0
		/// until the next Seek or Position set clears it.
		/// </summary>
		public override int Read(byte[] arrbyteBuffer, int nOffset, int nCount)
		{
			int result = 0;
			if (!m_bEOF)
			{
				// Capping at the capacity first means a large request, e.g. 1024 bytes on a
				// 10-byte stream, never asks for more bytes than can exist.
				if (nCount > m_nPerceivedMaxLength_B)
				{
					nCount = (int)m_nPerceivedMaxLength_B;
				}

				long nCurrentPosition = m_stream.Position;
				// While still filling, data runs from actual 1 to m_nCircularLength_B - 1; e.g.
				// after 4 bytes on a cleared stream the length is 5, so a read at actual 1 is cut
				// to 4 bytes and marks the end.
				if (m_nCircularLength_B < m_nMaxLength_B)
				{
					if ((nCurrentPosition + nCount) >= m_nCircularLength_B)
					{
						nCount = (int)(m_nCircularLength_B - nCurrentPosition);
						m_bEOF = true;
					}
				}
				else
				{
					// Once full, the read is limited to the bytes between the current actual
					// position and the break; e.g. with break 5 on a 10-byte stream, reading from
					// actual 6 allows at most 10 bytes.
					long nDistanceToEnd = BytesToEndOfCircularFile(nCurrentPosition);
					if (nCount >= nDistanceToEnd)
					{
						nCount = (int)(nDistanceToEnd);
						m_bEOF = true;
					}
				}

				// A read whose last byte would fall at or beyond the backing length is split,
				// first up to the backing end and then from actual 0; e.g. backing length 11,
				// position 8 and 5 bytes reads 3 then 2. The second part is skipped when the first
				// comes back short.
				if ((nCurrentPosition + (nCount-1)) >= m_nMaxLength_B)	// The tack on minus one is due to the fact (got lucky) that nCount will always be one higher than the stream's Position.
				{
					int nBytesLeft = nCount;

					int nReadToFileEnd = (int)(m_nMaxLength_B - nCurrentPosition);
					if (nReadToFileEnd > 0)
					{
						result = m_stream.Read(arrbyteBuffer, nOffset, nReadToFileEnd);
						nBytesLeft -= result;
						nOffset += result;
					}

					if (result == nReadToFileEnd)
					{
						m_stream.Seek(0, SeekOrigin.Begin);
						result += m_stream.Read(arrbyteBuffer, nOffset, nBytesLeft);
					}
				}
				else
				{
					result = m_stream.Read(arrbyteBuffer, nOffset, nCount);
				}
			}
			return result;
		}

		public override void Write(byte[] arrbyteBuffer, int nOffset, int nCount)
		{
			// Only the last MaxLength bytes of an oversized write can survive, so the leading
			// bytes are skipped; e.g. 20 bytes into a 10-byte stream writes buffer bytes 10 to 19.
			if ( nCount > m_nPerceivedMaxLength_B )
			{
				nOffset += nCount - (int)m_nPerceivedMaxLength_B;
				nCount = (int)m_nPerceivedMaxLength_B;
			}

			long nCurrentPosition = m_stream.Position;

			long nNewPosition = 0;
			long nNewCircularLength = 0;

			// Example with backing length 11: position 8 and 4 bytes gives 8 + 3 = 11, so 3 bytes
			// go to actual 8..10 and the last one to actual 0.
			if ((nCurrentPosition + (nCount-1)) >= m_nMaxLength_B)	// The tack on minus one is due to the fact (got lucky) that nCount will always be one higher than the streams Position.
			{
				int nBytesLeft = nCount;

				int nWriteToFileEnd = (int)(m_nMaxLength_B - nCurrentPosition);
				// At exactly the backing end nothing is written before the seek, and the whole
				// write starts at actual 0.
				if (nWriteToFileEnd > 0)
				{
					m_stream.Write(arrbyteBuffer, nOffset, nWriteToFileEnd);
					nBytesLeft -= nWriteToFileEnd;
					nOffset += nWriteToFileEnd;
				}
					
				m_stream.Seek(0, SeekOrigin.Begin);

				m_stream.Write(arrbyteBuffer, nOffset, nBytesLeft);
				nNewPosition = m_stream.Position;

				// A wrapping write covers every actual position from the old position to the end
				// and from 0 up to the new position. A break anywhere in that span was
				// overwritten, so it moves to the slot just after the new data.
				if ((m_nCircularBreakPosition >= nCurrentPosition) || (m_nCircularBreakPosition < nNewPosition))
				{
					m_nCircularBreakPosition = nNewPosition;
				}

				// After any wrapping write the buffer counts as full.
				nNewCircularLength = (int)m_nMaxLength_B;
			}
			else
			{
				m_stream.Write(arrbyteBuffer, nOffset, nCount);
				nNewPosition = m_stream.Position;

				// Without wrapping, the break moves only if this write started on it or passed
				// over it; e.g. with break 5, writing 6 bytes at actual 5 ends at 11 and moves the
				// break to 11.
				if ((m_nCircularBreakPosition >= nCurrentPosition) && (m_nCircularBreakPosition < nNewPosition))
				{
					m_nCircularBreakPosition = nNewPosition;
				}

				// While filling, the length tracks the furthest position written; once full,
				// nNewCircularLength stays 0 and goes unused because the update below is skipped.
				if (m_nCircularLength_B < m_nMaxLength_B)
				{
					nNewCircularLength = System.Math.Max(m_nCircularLength_B, nNewPosition);
				}
			}

			// A break equal to the length is one past the last slot and wraps to actual 0, as in
			// the break-5 example that reaches 11. A larger value throws an ArgumentException
			// after the bytes have already been written.
			if (m_nCircularBreakPosition >= m_nCircularLength_B)
			{
				if (m_nCircularBreakPosition > m_nCircularLength_B)
				{
					throw new ArgumentException("Circular break moved too far.");
				}
				else
				{
					m_nCircularBreakPosition = 0;
				}
			}

			// The length grows only while filling and is capped at the backing length; Length
			// stays one below it because the break slot holds no data.
			if (m_nCircularLength_B < m_nMaxLength_B)
			{
				m_nCircularLength_B = nNewCircularLength;
				if (m_nCircularLength_B > m_nMaxLength_B)
				{
					m_nCircularLength_B = m_nMaxLength_B;
				}

				m_nPerceivedCircularLength_B = m_nCircularLength_B - 1;
			}
		}

		/// <summary>
		/// Offsets are perceived positions. The target is clamped to 0..MaxLength before mapping,
		/// and the backing stream's resulting position is converted back for the return value.
		/// </summary>
		public override long Seek(long nPerceivedOffset, System.IO.SeekOrigin seekorigin)
		{
			long nPerceivedPosition = 0;
			long nActualPosition = 0;
			m_bEOF = false;	// IIRC a read to the end of a non-circular stream result in EOF = true.

			switch (seekorigin)
			{
				case SeekOrigin.Begin:
				{
					nPerceivedPosition = nPerceivedOffset;

					break;
				}

				case SeekOrigin.Current:
				{
					// Convert actual position to perceived position.
					nPerceivedPosition = ActualToPerceivedPosition(m_stream.Position);

					// Seek from perceived position.
					nPerceivedPosition += nPerceivedOffset;

					break;
				}

				case SeekOrigin.End:
				{
					// Seek backwards from perceived end.
					nPerceivedPosition = m_nPerceivedCircularLength_B + nPerceivedOffset;

					break;
				}

				default:
				{
					throw new ArgumentException("seekorigin", "Unknown SeekOrigin.");
				}
			}

			// Out-of-range targets are clamped rather than rejected; e.g. on a full 10-byte stream
			// Seek(-200, Begin) returns 0 and Seek(200, Begin) returns 10.
			if (nPerceivedPosition < 0)
			{
				nPerceivedPosition = 0;
			}

			// Landing on MaxLength sets m_bEOF, so the next Read returns 0; this is why TestSeek
			// expects -1 from ReadByte at position 10. The clamp uses MaxLength, not Length, so on
			// a stream that is not yet full, a target past Length reaches
			// PerceivedToActualPosition and is rejected there.
			if (nPerceivedPosition >= m_nPerceivedMaxLength_B)
			{
				nPerceivedPosition = m_nPerceivedMaxLength_B;
				m_bEOF = true;
			}

			nActualPosition = PerceivedToActualPosition(nPerceivedPosition);
			nActualPosition = m_stream.Seek(nActualPosition, SeekOrigin.Begin);
			nPerceivedPosition = ActualToPerceivedPosition(nActualPosition);

			return nPerceivedPosition;
		}

		public override void Flush()
		{
			m_stream.Flush();
		}

		public override void SetLength(long nLength)
		{
			// Discards all contents. The backing stream gets one spare byte beyond the requested
			// capacity, e.g. SetLength(10) makes it 11 bytes long, and Clear resets the break and
			// length.
			m_nPerceivedMaxLength_B = nLength;
			m_nMaxLength_B = nLength + 1;

			// This will probably slow down the filesystem a touch in pre-allocating the disk space (which is the desired result of the call.)
			m_stream.SetLength(m_nMaxLength_B);

			Clear();
		}

		/// <summary>
		/// Runs every scenario against a fresh 10-byte stream over a MemoryStream; any exception is
		/// traced through TraceFormat.Exception and turned into a false result.
		/// </summary>
		public bool Test()
		{
			bool result = false;

			try
			{
				MemoryStream msTest = new MemoryStream(0);

				CircularStream cs = new CircularStream(msTest, 10);
				TestAll(cs);

				result = true;
			}
			catch (Exception eCaught)
			{
				TraceFormat.Exception("CircularStream unit test failed.", eCaught);
			}

			return result;
		}

		/// <summary>
		/// Each scenario begins with SetLength(10), so none depends on the state another leaves
		/// behind.
		/// </summary>
		public void TestAll(CircularStream circstream)
		{
			TestWithBreakAt0(circstream);
			TestWithBreakAt1(circstream);
			TestWithBreakAt5(circstream);
			TestWithBreakAt9(circstream);
			TestWithBreakAt10(circstream);
			TestRandomWriting(circstream);
		}

		/// <summary>
		/// One 10-byte write on a cleared stream fills actual 1..10 without wrapping and leaves the
		/// break at 0.
		/// </summary>
		public void TestWithBreakAt0(CircularStream circstream)
		{
			circstream.SetLength(10);
			circstream.Write(m_arrbyteTestData, 0, 10);

			TestPositionsWithBreakAt0(circstream);	// BreakPosition == 0
			TestSeeking(circstream);
			TestReadWrite(circstream, 0);			// Break Position == 0
		}

		/// <summary>
		/// The 1-byte write puts data at actual 1, so the following 10-byte write wraps after 9
		/// bytes, puts its last byte at actual 0 and moves the break to 1. In perceived order the
		/// stream then reads '0' through '9'.
		/// </summary>
		public void TestWithBreakAt1(CircularStream circstream)
		{
			circstream.SetLength(10);
			circstream.Write(m_arrbyteTestData, 0, 1);
			circstream.Write(m_arrbyteTestData, 0, 10);

			TestPositionsWithBreakAt1(circstream);	// BreakPosition == 1
			TestSeeking(circstream);
			TestReadWrite(circstream, 1);			// Break Position == 1
		}

		/// <summary>
		/// Same pattern with a 5-byte lead: the second write fills actual 6..10, then 0..4, leaving
		/// the break at 5.
		/// </summary>
		public void TestWithBreakAt5(CircularStream circstream)
		{
			circstream.SetLength(10);
			circstream.Write(m_arrbyteTestData, 0, 5);
			circstream.Write(m_arrbyteTestData, 0, 10);

			TestPositionsWithBreakAt5(circstream);	// BreakPosition == 5
			TestSeeking(circstream);
			TestReadWrite(circstream, 5);			// Break Position == 5
		}

		/// <summary>
		/// The 9-byte lead leaves only actual 10 before the end, so the second write continues at
		/// 0..8 and leaves the break at 9.
		/// </summary>
		public void TestWithBreakAt9(CircularStream circstream)
		{
			circstream.SetLength(10);
			circstream.Write(m_arrbyteTestData, 0, 9);
			circstream.Write(m_arrbyteTestData, 0, 10);

			TestPositionsWithBreakAt9(circstream);	// BreakPosition == 9
			TestSeeking(circstream);
			TestReadWrite(circstream, 9);			// Break Position == 9
		}

		/// <summary>
		/// After a full first write, the second starts exactly at the backing end, so all 10 bytes
		/// go to actual 0..9 and the break becomes 10.
		/// </summary>
		public void TestWithBreakAt10(CircularStream circstream)
		{
			circstream.SetLength(10);
			circstream.Write(m_arrbyteTestData, 0, 10);
			circstream.Write(m_arrbyteTestData, 0, 10);

			TestPositionsWithBreakAt10(circstream);	// BreakPosition == 10
			TestSeeking(circstream);
			TestReadWrite(circstream, 10);			// Break Position == 10
		}

		/// <summary>
		/// For write lengths 1 to 20, rebuilds a 10-byte stream with the scenario's break, writes a
		/// prefix of the 20-character string from perceived 0 and checks what ReadToEnd returns.
		/// With break 0 nothing is pre-written, so short strings read back alone. Otherwise the
		/// dashes remain after the prefix, e.g. 3 characters give '012-------'. Strings over 10
		/// characters keep only their last 10, e.g. 13 gives '3456789ABC'.
		/// </summary>
		public void TestReadWrite(CircularStream circstream, int nBreakPosition)
		{
			StreamWriter swCircularFile = new StreamWriter(circstream);
			StreamReader srCircularFile = new StreamReader(circstream);
			// AutoFlush pushes each Write into the circular stream immediately, so the following
			// Seek and read see it.
			swCircularFile.AutoFlush = true;

			string strWrite = "0123456789ABCDEFGHIJ";

			for (int nWriteLength=1; nWriteLength<=20; nWriteLength++)
			{
				// Need to fill the file with some data so that the ReadToEnd on the next pass only reads
				// data that was written in the last pass.
				circstream.SetLength(10);

				// Writing break-position dashes and then 10 more repeats the setup's two-write
				// pattern, restoring the break to nBreakPosition with a buffer full of dashes.
				if (nBreakPosition > 0)
				{
					swCircularFile.Write(new String('-', nBreakPosition));
					swCircularFile.Write(new String('-', 10));
				}

				string strWrote = strWrite.Substring(0, nWriteLength);
				circstream.Seek(0, SeekOrigin.Begin);
				swCircularFile.Write(strWrote);

				circstream.Seek(0, SeekOrigin.Begin);
				string strRead = srCircularFile.ReadToEnd();

				string strExpect = string.Empty;
				if (nWriteLength <= 10)
				{
					if ((nBreakPosition == 0) || (strWrote.Length >= 10))
					{
						strExpect = strWrote;
					}
					else
					{
						strExpect = strWrote + new String('-', (10 - strWrote.Length));
					}
				}
				else
				{
					strExpect = strWrote.Substring(nWriteLength-10, 10);
				}

				if (strExpect != strRead)
				{
					throw new Exception("Wrote [" + strWrote + "] but read [" + strRead + "]");
				}
			}
		}

		public void TestRandomWriting(CircularStream circstream)
		{
			/*
			 * The following tests the data integrity of the CircularStream by writing random data
			 * to it and comparing the result against a FileStream doing the same random writes but with
			 * a much larger buffer.  As long as the files match it can be assumed it is working correctly.
			 */

			FileStream fsCompare = null;
			try
			{
				circstream.SetLength(10);
				circstream.Seek(0, SeekOrigin.Begin);

				StreamWriter swCircularFile = new StreamWriter(circstream);
				StreamReader srCircularFile = new StreamReader(circstream);
				swCircularFile.AutoFlush = true;

				fsCompare = new FileStream(c_sTestFile, FileMode.Create, FileAccess.ReadWrite);
				StreamWriter swCompareFile = new StreamWriter(fsCompare);
				StreamReader srCompareFile = new StreamReader(fsCompare);
				swCompareFile.AutoFlush = true;

				Random random = new Random((int)DateTime.Now.Ticks);

				// Up to 99 writes, each of 0 to 4 copies of one letter from 'A' to 'Y', are
				// applied identically to both streams.
				int nMax = random.Next(100);
				for (int n=0; n<nMax; n++)
				{
					string strWrite = new string((char)('A' + random.Next(25)), random.Next(5));

					swCircularFile.Write(strWrite);
					swCompareFile.Write(strWrite);
				}

				circstream.Seek(0, SeekOrigin.Begin);
				// The file keeps everything written, so its last Length bytes must equal the
				// circular stream read from perceived 0.
				fsCompare.Seek(-circstream.Length, SeekOrigin.End);

				// The i == Length pass reads past the last byte of each stream, so both ReadByte
				// calls must agree there as well.
				for (int i=0; i<=circstream.Length; i++)
				{
					int nCircByte = circstream.ReadByte();
					int nCompByte = fsCompare.ReadByte();

					if (nCircByte != nCompByte)
					{
						throw new Exception("The test file contents do not match the CircularStream contents.  Index=" + i);
					}
				}
			}
			catch (Exception eCaught)
			{
				throw eCaught;
			}
			finally
			{
				if (fsCompare != null)
				{
					fsCompare.Close();
					fsCompare = null;
				}

				// The comparison file is deleted whatever the outcome.
				System.IO.File.Delete(c_sTestFile);
			}
		}

		/// <summary>
		/// Expected bytes are ASCII codes from '0' (48) to '9' (57), relying on each scenario
		/// leaving '0'..'9' in perceived order; -1 marks a seek that lands on the end, where m_bEOF
		/// makes ReadByte return -1. Each Current case first seeks to 5 because the previous
		/// ReadByte moved the position.
		/// </summary>
		public void TestSeeking(CircularStream circstream)
		{
			TestSeek(circstream, SeekOrigin.Begin, -200, 0, 48);
			TestSeek(circstream, SeekOrigin.Begin, -1, 0, 48);
			TestSeek(circstream, SeekOrigin.Begin, 0, 0, 48);
			TestSeek(circstream, SeekOrigin.Begin, 1, 1, 49);
			TestSeek(circstream, SeekOrigin.Begin, 2, 2, 50);
			TestSeek(circstream, SeekOrigin.Begin, 9, 9, 57);
			TestSeek(circstream, SeekOrigin.Begin, 10, 10,-1);
			TestSeek(circstream, SeekOrigin.Begin, 200, 10, -1);
			TestSeek(circstream, SeekOrigin.Begin, 5, 5, 53);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, -1, 4, 52);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, -4, 1, 49);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, -5, 0, 48);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, -6, 0, 48);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, -200, 0, 48);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, 1, 6, 54);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, 3, 8, 56);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, 4, 9, 57);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, 5, 10, -1);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, 6, 10, -1);

			circstream.Seek(5, SeekOrigin.Begin);
			TestSeek(circstream, SeekOrigin.Current, 200, 10, -1);


			TestSeek(circstream, SeekOrigin.End, 200, 10, -1);
			TestSeek(circstream, SeekOrigin.End, 1, 10, -1);
			TestSeek(circstream, SeekOrigin.End, 0, 10, -1);
			TestSeek(circstream, SeekOrigin.End, -1, 9, 57);
			TestSeek(circstream, SeekOrigin.End, -2, 8, 56);
			TestSeek(circstream, SeekOrigin.End, -9, 1, 49);
			TestSeek(circstream, SeekOrigin.End, -10, 0, 48);
			TestSeek(circstream, SeekOrigin.End, -11, 0, 48);
			TestSeek(circstream, SeekOrigin.End, -200, 0, 48);
        }

		/// <summary>
		/// With break 0 and backing length 11, perceived p sits at actual p + 1, and from actual a
		/// &gt; 0 there are 11 - a bytes to the break.
		/// </summary>
		public void TestPositionsWithBreakAt0(CircularStream circstream)
		{
			TestActualToPerceivedPosition(circstream, -1, -1);
			TestActualToPerceivedPosition(circstream, 0, -1);
			TestActualToPerceivedPosition(circstream, 1, 0);
			TestActualToPerceivedPosition(circstream, 10, 9);
			TestActualToPerceivedPosition(circstream, 11, 10);
			TestActualToPerceivedPosition(circstream, 12, -1);

			TestPerceivedToActualPosition(circstream, -1, -1);
			TestPerceivedToActualPosition(circstream, 0, 1);
			TestPerceivedToActualPosition(circstream, 9, 10);
			TestPerceivedToActualPosition(circstream, 10, -1);

			TestBytesToEndPosition(circstream, -1, -1);
			TestBytesToEndPosition(circstream, 0, 0);
			TestBytesToEndPosition(circstream, 1, 10);
			TestBytesToEndPosition(circstream, 10, 1);
			TestBytesToEndPosition(circstream, 11, -1);
		}

		/// <summary>
		/// With break 1 the oldest byte is at actual 2, so actual 0 is perceived 9 and actual 1,
		/// the break, is perceived 10.
		/// </summary>
		public void TestPositionsWithBreakAt1(CircularStream circstream)
		{
			TestActualToPerceivedPosition(circstream, -1, -1);
			TestActualToPerceivedPosition(circstream, 0, 9);
			TestActualToPerceivedPosition(circstream, 1, 10);
			TestActualToPerceivedPosition(circstream, 2, 0);
			TestActualToPerceivedPosition(circstream, 10, 8);
			TestActualToPerceivedPosition(circstream, 11, 9);
			TestActualToPerceivedPosition(circstream, 12, -1);

			TestPerceivedToActualPosition(circstream, -1, -1);
			TestPerceivedToActualPosition(circstream, 0, 2);
			TestPerceivedToActualPosition(circstream, 8, 10);
			TestPerceivedToActualPosition(circstream, 9, 0);
			TestPerceivedToActualPosition(circstream,10,-1);

			TestBytesToEndPosition(circstream, -1, -1);
			TestBytesToEndPosition(circstream, 0, 1);
			TestBytesToEndPosition(circstream, 1, 0);
			TestBytesToEndPosition(circstream, 2, 10);
			TestBytesToEndPosition(circstream,10, 2);
			TestBytesToEndPosition(circstream,11, -1);
        }

		/// <summary>
		/// With break 5, actual 0 is perceived 5 and actual 6 is perceived 0; bytes to the end from
		/// actual 6 wrap: 11 - 6 + 5 = 10.
		/// </summary>
		public void TestPositionsWithBreakAt5(CircularStream circstream)
		{
			TestActualToPerceivedPosition(circstream, -1, -1);
			TestActualToPerceivedPosition(circstream, 0, 5);
			TestActualToPerceivedPosition(circstream, 4, 9);
			TestActualToPerceivedPosition(circstream, 5, 10);
			TestActualToPerceivedPosition(circstream, 6, 0);
			TestActualToPerceivedPosition(circstream,10, 4);
			TestActualToPerceivedPosition(circstream,11, 5);
			TestActualToPerceivedPosition(circstream,12, -1);

			TestPerceivedToActualPosition(circstream, -1, -1);
			TestPerceivedToActualPosition(circstream, 0, 6);
			TestPerceivedToActualPosition(circstream, 4, 10);
			TestPerceivedToActualPosition(circstream, 5, 0);
			TestPerceivedToActualPosition(circstream, 9, 4);
			TestPerceivedToActualPosition(circstream,10, -1);

			TestBytesToEndPosition(circstream, -1, -1);
			TestBytesToEndPosition(circstream, 0, 5);
			TestBytesToEndPosition(circstream, 4, 1);
			TestBytesToEndPosition(circstream, 5, 0);
			TestBytesToEndPosition(circstream, 6, 10);
			TestBytesToEndPosition(circstream,10, 6);
			TestBytesToEndPosition(circstream,11, -1);
		}

		/// <summary>
		/// With break 9, actual 10 holds the oldest byte (perceived 0), and actual 0 follows it as
		/// perceived 1.
		/// </summary>
		public void TestPositionsWithBreakAt9(CircularStream circstream)
		{
			TestActualToPerceivedPosition(circstream, -1, -1);
			TestActualToPerceivedPosition(circstream, 0, 1);
			TestActualToPerceivedPosition(circstream, 8, 9);
			TestActualToPerceivedPosition(circstream, 9, 10);
			TestActualToPerceivedPosition(circstream, 10, 0);
			TestActualToPerceivedPosition(circstream, 11, 1);
			TestActualToPerceivedPosition(circstream, 12, -1);

			TestPerceivedToActualPosition(circstream, -1, -1);
			TestPerceivedToActualPosition(circstream, 0, 10);
			TestPerceivedToActualPosition(circstream, 1, 0);
			TestPerceivedToActualPosition(circstream, 2, 1);
			TestPerceivedToActualPosition(circstream, 9, 8);
			TestPerceivedToActualPosition(circstream,10, -1);

			TestBytesToEndPosition(circstream, -1, -1);
			TestBytesToEndPosition(circstream, 0, 9);
			TestBytesToEndPosition(circstream, 8, 1);
			TestBytesToEndPosition(circstream, 9, 0);
			TestBytesToEndPosition(circstream, 10, 10);
			TestBytesToEndPosition(circstream, 11, -1);
		}

		/// <summary>
		/// With break 10 the mapping is the identity for 0..9, actual 10 is the end, and actual 11
		/// wraps to perceived 0.
		/// </summary>
		public void TestPositionsWithBreakAt10(CircularStream circstream)
		{
			TestActualToPerceivedPosition(circstream, -1, -1);
			TestActualToPerceivedPosition(circstream, 0, 0);
			TestActualToPerceivedPosition(circstream, 9, 9);
			TestActualToPerceivedPosition(circstream, 10, 10);
			TestActualToPerceivedPosition(circstream, 11, 0);
			TestActualToPerceivedPosition(circstream, 12, -1);

			TestPerceivedToActualPosition(circstream, -1, -1);
			TestPerceivedToActualPosition(circstream, 0, 0);
			TestPerceivedToActualPosition(circstream, 9, 9);
			TestPerceivedToActualPosition(circstream, 10, -1);

			TestBytesToEndPosition(circstream, -1, -1);
			TestBytesToEndPosition(circstream, 0, 10);
			TestBytesToEndPosition(circstream, 9, 1);
			TestBytesToEndPosition(circstream, 10,0);
			TestBytesToEndPosition(circstream, 11,-1);
		}

		/// <summary>
		/// Calls the private conversion directly, which works because the test methods belong to
		/// the same class; a mismatch with a non-negative expectation throws with both values in
		/// the message.
		/// </summary>
		public void TestActualToPerceivedPosition(
			CircularStream circstream,
			long nActualPosition,
			long nExpectedPerceived
		)
		{
			if (nExpectedPerceived >= 0)
			{
				long nPerceivedPosition = circstream.ActualToPerceivedPosition(nActualPosition);
				if (nPerceivedPosition != nExpectedPerceived)
				{
					throw new Exception("Perceived position of "
						+ nPerceivedPosition
						+ " found instead of "
						+ nExpectedPerceived
						+ " for actual position "
						+ nActualPosition
					);
				}
            }
			else
			{
				try
				{
					circstream.ActualToPerceivedPosition(nActualPosition);
					throw new Exception("Actual position of "
						+ nActualPosition
						+ " did not generate an exception as expected."
					);
				}
				catch {}
			}
		}

		public void TestPerceivedToActualPosition(
			CircularStream circstream,
			long nPerceivedPosition,
			long nExpectedActual
		)
		{
			if (nExpectedActual >= 0)
			{
				long nActualPosition = circstream.PerceivedToActualPosition(nPerceivedPosition);
				if (nActualPosition != nExpectedActual)
				{
					throw new Exception("Actual position of "
						+ nActualPosition
						+ " found instead of "
						+ nExpectedActual
						+ " for perceived position "
						+ nPerceivedPosition 
					);
				}
			}
			else
			{
				try
				{
					circstream.PerceivedToActualPosition(nPerceivedPosition);
					throw new Exception("Perceived position of "
						+ nPerceivedPosition
						+ " did not generate an exception as expected."
					);
				}
				catch {}
			}
		}

		public void TestBytesToEndPosition(
			CircularStream circstream,
			long nActualPosition,
			long nExpectedBytesToEnd
		)
		{
			if (nExpectedBytesToEnd >= 0)
			{
				long nBytesToEnd = circstream.BytesToEndOfCircularFile(nActualPosition);
				if (nBytesToEnd != nExpectedBytesToEnd)
				{
					throw new Exception("Bytes to end of file reported as "
						+ nBytesToEnd
						+ " instead of "
						+ nExpectedBytesToEnd
						+ " for actual position "
						+ nActualPosition
					);
				}
			}
			else
			{
				try
				{
					circstream.BytesToEndOfCircularFile(nActualPosition);
					throw new Exception("Actual position of "
						+ nActualPosition
						+ " did not generate an exception as expected."
					);
				}
				catch {}
			}
		}

        /// <summary>
        /// Checks both the position Seek returns and the byte ReadByte finds there; the old
        /// position is captured only to describe Current seeks in the failure message.
        /// </summary>
        public void TestSeek(
			CircularStream circstream,
			SeekOrigin		seekorigin,
			long			nOffset,
			long			nExpectedPosition,
			int				nExpectedByte
		)
		{
			long nNewPosition = 0;
			long nOldPosition = circstream.Position;
			nNewPosition = circstream.Seek(nOffset, seekorigin);

			if (nNewPosition != nExpectedPosition)
			{
				throw new Exception("Seek to offset "
					+ nOffset
					+ " ended up at position "
					+ nNewPosition
					+ " instead of position "
					+ nExpectedPosition
					+ " as expected."
				);
			}

			int nRead = circstream.ReadByte();
			if (nRead != nExpectedByte)
			{
				string strMessage = "Found byte "
					+ nRead
					+ " instead of byte "
					+ nExpectedByte
					+ " seeking to offset "
					+ nOffset
					+ " ";

				switch (seekorigin)
				{
					case SeekOrigin.Begin:
					{
						strMessage += "from beginning of unwrapped stream.";
						break;
					}

					case SeekOrigin.Current:
					{
						strMessage += "from position " + nOldPosition + " in unwrapped stream.";
						break;
					}

					case SeekOrigin.End:
					{
						strMessage += "from end of unwrapped stream.";
						break;
					}
				}

				throw new Exception(strMessage);
			}
        }

		/// <summary>
		/// Empties the buffer without touching the backing stream's length or bytes; the first
		/// Write after it goes to actual 1 because actual 0 is the break slot.
		/// </summary>
		public void Clear()
		{
			m_nCircularBreakPosition = 0;
			m_nCircularLength_B = 1;	// One to avoid 'Object read to fill region' unexpected exceptions.
			m_nPerceivedCircularLength_B = m_nCircularLength_B - 1;	// End of internal stream = length: 0, but streams can never have negative length.
			m_bEOF = false;

			m_stream.Seek(1, SeekOrigin.Begin);
		}

		/// <summary>
		/// Accepts 0..Length, adds break + 1 and subtracts the backing length once if the sum
		/// passes the end. E.g. with break 5 and backing 11: perceived 4 gives 10, perceived 5
		/// gives 11 - 11 = 0, and perceived 9 gives 4.
		/// </summary>
		private long PerceivedToActualPosition(long nPerceivedPosition)
		{
			if (nPerceivedPosition < 0)
			{
				throw new ArgumentException("Perceived position cannot be a negative number [" + nPerceivedPosition + "]", "nPerceivedPosition");
			}
			
			if (nPerceivedPosition > m_nPerceivedCircularLength_B)
			{
				throw new ArgumentException("Perceived position " + nPerceivedPosition + " is beyond the stream's size of " + m_nCircularLength_B, "nPerceivedPosition");
			}

			long nActualPosition = (m_nCircularBreakPosition + 1) + nPerceivedPosition;
			if (nActualPosition >= m_nMaxLength_B)
			{
				nActualPosition -= m_nMaxLength_B;
			}

			return nActualPosition;
		}

		/// <summary>
		/// Accepts actual 0..m_nCircularLength_B. Positions after the break count from break + 1;
		/// positions at or before it have wrapped, so they add the count of slots after the break.
		/// E.g. full 11-byte backing, break 5: actual 6 gives 0, 10 gives 4, 0 gives 5, and 5, the
		/// break itself, gives 10.
		/// </summary>
		private long ActualToPerceivedPosition(long nActualPosition)
		{
			if (nActualPosition < 0)
			{
				throw new ArgumentException("Actual position cannot be a negative number [" + nActualPosition + "]", "nActualPosition");
			}
			
			if (nActualPosition > m_nCircularLength_B)
			{
				throw new ArgumentException("Actual position " + nActualPosition + " is beyond the stream's size of " + m_nCircularLength_B, "nActualPosition");
			}

			long nDistanceToEnd = 0;
			if (nActualPosition <= m_nCircularBreakPosition)
			{
				// This calculation is pretty goofy, but subtracting to get (m_nCircularLength_B - nActualPosition) always left the answer 1 short.
				long numerator = m_nCircularLength_B - (m_nCircularBreakPosition + 1);

				nDistanceToEnd = numerator + nActualPosition;
			}
			else
			{
				nDistanceToEnd = nActualPosition - (m_nCircularBreakPosition + 1);
			}

			// A result equal to MaxLength is the end position and is allowed; only larger values
			// throw.
			if (nDistanceToEnd >= m_nPerceivedMaxLength_B)
			{
				if (nDistanceToEnd > m_nPerceivedMaxLength_B)
				{
					throw new Exception("Perceived position of " + nDistanceToEnd + " which is greater than max length of " + m_nPerceivedMaxLength_B + " was generated.");
				}
			}

			return nDistanceToEnd;
		}

		/// <summary>
		/// Counts bytes from an actual position forward to the break, wrapping at the backing end
		/// when the position is past the break. E.g. with break 5 and backing 11: actual 0 gives 5,
		/// actual 6 gives 5 + 5 = 10, and actual 5 gives 0. Read uses this only once the buffer is
		/// full.
		/// </summary>
		private long BytesToEndOfCircularFile(long nActualPosition)
		{
			if (nActualPosition < 0)
			{
				throw new ArgumentException("Actual position cannot be a negative number [" + nActualPosition + "]", "nActualPosition");
			}
			
			if (nActualPosition > m_nCircularLength_B)
			{
				throw new ArgumentException("Actual position " + nActualPosition + " is beyond the stream's size of " + m_nCircularLength_B, "nActualPosition");
			}

			long nDistanceToEnd = 0;
			if (nActualPosition <= m_nCircularBreakPosition)
			{
				nDistanceToEnd = m_nCircularBreakPosition - nActualPosition;
			}
			else
			{
				long nBytesToFileEnd = m_nMaxLength_B - nActualPosition;
				nDistanceToEnd = nBytesToFileEnd + m_nCircularBreakPosition;
			}

			return nDistanceToEnd;
		}

		// Even though circular stream use the m_stream 'break' has different meanings to the two streams.
		// To make this clear I have not used the names here as their use was ambiguous.
		private const string c_sTestFile = @"c:\CircularStream.txt";
		/// <summary>
		/// ASCII '0'..'9', written by the break scenarios so that perceived positions 0..9 hold
		/// bytes 48..57.
		/// </summary>
		private byte[] m_arrbyteTestData = new Byte[] {	(byte)'0',
																		(byte)'1',
																		(byte)'2',
																		(byte)'3',
																		(byte)'4',
																		(byte)'5',
																		(byte)'6',
																		(byte)'7',
																		(byte)'8',
																		(byte)'9'};
		/// <summary>
		/// Backing stream, whose length SetLength sets to m_nMaxLength_B; every position on it is
		/// an actual position.
		/// </summary>
		private Stream		m_stream;

		/// <summary>
		/// Actual index of the slot that holds no data; the oldest byte is at the next index,
		/// modulo m_nMaxLength_B.
		/// </summary>
		private long m_nCircularBreakPosition = 0;
		/// <summary>
		/// Actual slots in use, including the break slot: 1 after Clear, up to m_nMaxLength_B once
		/// full.
		/// </summary>
		private long m_nCircularLength_B = 0;
		/// <summary>
		/// Backing stream length, one more than the capacity.
		/// </summary>
		private long m_nMaxLength_B = 0;
		/// <summary>
		/// Value reported as Length, kept at m_nCircularLength_B - 1.
		/// </summary>
		private long m_nPerceivedCircularLength_B = 0;
		/// <summary>
		/// Capacity in data bytes, the value passed to SetLength.
		/// </summary>
		private long m_nPerceivedMaxLength_B = 0;
		/// <summary>
		/// Set when a Read or Seek reaches the end; cleared by Seek, the Position setter and Clear.
		/// </summary>
		private bool m_bEOF = false;
	}
}
