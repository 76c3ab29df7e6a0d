namespace Ixritra.PM.Decision.UIControls {
    using System;
    using System.IO;
    using System.IO.Compression;
    using System.Text;

    /// <summary>
    /// Compresses and expands the body section of a SOAP message (deflate). A compressed body
    /// starts with the zipped marker of its compression version, ZippedTagBytes[version].
    /// </summary>
    public class Zipper {

        /// <summary>
        /// The zipped marker of each compression version; version 0 is no compression.
        /// </summary>
        public static readonly byte[][] ZippedTagBytes = new byte[][] {
            new byte[0],
            Encoding.ASCII.GetBytes("<Zipped1>")
        };

        /// <summary>
        /// Compresses length bytes of data from offset. The aggressiveness level runs from
        /// 0 (store only) to 9; 1 to 5 favour speed, 6 and above size.
        /// </summary>
        public byte[] Zip(byte[] data, int aggressivenessLevel, int offset, int length) {
            CompressionLevel level = aggressivenessLevel <= 0 ? CompressionLevel.NoCompression :
                (aggressivenessLevel < 6 ? CompressionLevel.Fastest : CompressionLevel.Optimal);
            MemoryStream compressed = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(compressed, level, true)) {
                deflate.Write(data, offset, length);
            }
            return compressed.ToArray();
        }

        /// <summary>
        /// Expands length compressed bytes of data from offset.
        /// </summary>
        public byte[] Unzip(byte[] data, int offset, int length) {
            MemoryStream expanded = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(new MemoryStream(data, offset, length), CompressionMode.Decompress)) {
                deflate.CopyTo(expanded);
            }
            return expanded.ToArray();
        }
    }
}
