using System;
using System.IO;
using ICSharpCode.SharpZipLib.Core;

namespace ICSharpCode.SharpZipLib.BZip2 {
	/// <summary>
	/// Provides static methods for compression and decompression of BZip2 streams.
	/// </summary>
	public static class BZip2 {
		/// <summary>
		/// Decompress the <paramref name="inStream">input</paramref> writing
		/// uncompressed data to the <paramref name="outStream">output stream</paramref>
		/// </summary>
		/// <param name="inStream">The readable stream containing data to decompress.</param>
		/// <param name="outStream">The output stream to receive the decompressed data.</param>
		/// <param name="isStreamOwner">Both streams are closed on completion if true.</param>
		public static void Decompress(Stream inStream, Stream outStream, bool isStreamOwner) {
			// Checked before any stream is touched, so nothing is closed on this path even when
			// isStreamOwner is true.
			if (inStream == null || outStream == null) {
				throw new Exception("Null Stream");
			}

			try {
				using (BZip2InputStream bzipInput = new BZip2InputStream(inStream)) {
					// Set before copying, so disposing bzipInput closes inStream only when
					// ownership was handed over. The finally closes outStream even if the copy
					// throws.
					bzipInput.IsStreamOwner = isStreamOwner;
					StreamUtils.Copy(bzipInput, outStream, new byte[4096]);
				}
			}
			finally {
				if (isStreamOwner) {
					// inStream is closed by the above call.
					outStream.Close();
				}
			}
		}

		/// <summary>
		/// Compress the <paramref name="inStream">input stream</paramref> sending
		/// result data to <paramref name="outStream">output stream</paramref>
		/// </summary>
		/// <param name="inStream">The readable stream to compress.</param>
		/// <param name="outStream">The output stream to receive the compressed data.</param>
		/// <param name="isStreamOwner">Both streams are closed on completion if true.</param>
		/// <param name="level">Block size acts as compression level (1 to 9) with 1 giving
		/// the lowest compression and 9 the highest.</param>
		public static void Compress(Stream inStream, Stream outStream, bool isStreamOwner, int level) {
			if (inStream == null || outStream == null) {
				throw new Exception("Null Stream");
			}

			try {
				// level is the block size, 1 to 9. The compressed data is complete only once the
				// using block has ended, and with isStreamOwner false outStream stays open
				// afterwards.
				using (BZip2OutputStream bzipOutput = new BZip2OutputStream(outStream, level)) {
					bzipOutput.IsStreamOwner = isStreamOwner;
					StreamUtils.Copy(inStream, bzipOutput, new byte[4096]);
				}
			}
			finally {
				// Runs after the copy fails as well, so an owned inStream is never left open.
				if (isStreamOwner) {
					// outStream is closed by the above call.
					inStream.Close();
				}
			}
		}
	}
}
