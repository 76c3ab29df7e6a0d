using ICSharpCode.SharpZipLib.Zip;
using System;
using System.IO;
using System.Text;

namespace SolviTix.Common.ImportExport.FileHandling {
	/// <summary>
	/// A simple class for creating zip files.
	/// </summary>
	internal class ZipWriter {

		private string m_name = null;
		private FileStream m_file = null;
		private ZipOutputStream m_zipper = null;
		private UncloseableStreamWriter m_writer = null;
		private bool m_entryOpen = false;

		/// <param name="file">Path of the file to create (must not exist).</param>
		public ZipWriter(string file) {
			m_name = file;
			// Throws IOException if it fails (e.g. if the file already exists):
			m_file = new FileStream(m_name, FileMode.CreateNew);
			m_zipper = new ZipOutputStream(m_file);
            // One shared writer serves every entry; its Close only flushes, so callers closing an
            // entry writer never close the zip stream.
            m_writer = new UncloseableStreamWriter(m_zipper, Encoding.UTF8);
            m_writer.StreamClosed += Writer_StreamClosed;
        }

		/// <summary>
		/// Returns a writer to which to write the contents of the zip entry.
		/// You cannot write to more than one entry at a time.
		/// </summary>
		public StreamWriter AddEntry(string name) {
			// Ending the previous entry keeps one shared writer from spilling into two entries.
			if(m_entryOpen) {
				// In case they forgot to close the last entry before opening the next.
				m_writer.Flush();
				m_zipper.CloseEntry();
			}
			ZipEntry entry = new ZipEntry(name);
			entry.CompressionMethod = CompressionMethod.Deflated;
			m_zipper.PutNextEntry(entry);
			m_entryOpen = true;
			return m_writer;
		}

		/// <summary>
		/// Closes the zip file.
		/// </summary>
		public void Close() {
			// Writer first: its flush and StreamClosed must finish the last entry before the zip
			// stream closes.
			m_writer.Close();
			m_zipper.Close();
			m_file.Close(); // Should be a no-op if it has already been closed.
		}

        private sealed class UncloseableStreamWriter : StreamWriter {
            public UncloseableStreamWriter(Stream stream, Encoding encoding)
                : base(stream, encoding) { }
            public event EventHandler StreamClosed;
            /// <summary>
            /// Flushes so buffered text lands in the current entry, then raises StreamClosed
            /// instead of closing the base stream.
            /// </summary>
            public override void Close() {
                Flush();
                OnClose();
                // Should not close the base stream.
            }
            /// <summary>Like Close(), but never closes the base stream.</summary>
            protected override void Dispose(bool disposing) {
                // A using block on the returned writer ends here, so disposal must not close the
                // zip either.
                if(disposing) {
                    Close();
                } else {
                    base.Dispose(disposing);
                }
            }
            private void OnClose() {
                if(StreamClosed != null) StreamClosed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Closes any entry still open so the zip's central directory is written after complete
        /// entries.
        /// </summary>
        private void Writer_StreamClosed(object sender, EventArgs e) {
            // This event only happens when we close the entire zip (via Close())
            if(m_entryOpen) {
				m_zipper.CloseEntry();
				m_entryOpen = false;
			}
        }
	}
}
