using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Text;

namespace SolviTix.Common.ImportExport.FileHandling {
	/// <summary>
	/// A little class for reading zip files.
	/// </summary>
	public class ZipReader {

		private const int NOT_FOUND = -1;

		private ZipFile m_zipFile = null;

		/// <param name="file">Path of the zip file to open.</param>
		public ZipReader(string file) {
			m_zipFile = new ZipFile(file);
        }

		/// <summary>
		/// Tries to open a zip entry.
		/// </summary>
		/// <param name="name">Name of the zip entry (as it appears within the zip file).</param>
		/// <returns>Reader to process the contents of the zip entry (or null if the entry was not found).</returns>
		public StreamReader TryGetEntry(string name) {
			// The second argument makes the name match case-insensitive; FindEntry returns -1 when
			// no entry matches.
			int index = m_zipFile.FindEntry(name, true);
			if(index != NOT_FOUND) {
				// The caller owns this reader and should dispose it before Close releases the zip
				// file.
				return new StreamReader(m_zipFile.GetInputStream(index), Encoding.UTF8);
            } else {
				return null;
			}
		}

		/// <summary>
		/// Closes the zip file.
		/// </summary>
		public void Close() {
			m_zipFile.Close();
		}
	}
}
