using System;
using System.IO;

namespace EvroLix.Panes.ReportBookExecution
{
    /// <summary>
    /// Built on top of the <see cref="IExportExecutionResult"/> interface.<br/>
    /// Can be used to finally print the result of a Layout operation.
    /// </summary>
    internal class PdfPrintExecutionResult : IExportExecutionResult
    {
        #region private fields
        private string documentName;
        private string fileName;

        private bool _disposed;
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a new instance that represents the export result.
        /// </summary>
        /// <param name="documentName">A string that represents the name of the document</param>
        /// <param name="fileName">A string that represents the filename of the document</param>
        internal PdfPrintExecutionResult(string documentName, string fileName)
        {
            this.documentName = documentName;
            // The path is not checked here. A null or missing file only surfaces when GetResult
            // opens it.
            this.fileName = fileName;
        }
        #endregion

        #region IExecutionResult Members
        public ResultType Type
        {
            get
            {
                return ResultType.Export;
            }
        }

        /// <summary>
        /// Returns the result in encapsulated <see cref="Stream"/> class.
        /// </summary>
        /// <returns>an open stream to the result.</returns>
        public Stream GetResult()
        {
            // Each call opens a new read-only stream that the caller owns and must dispose. The
            // default share mode lets several readers coexist.
            return new FileStream(fileName, FileMode.Open, FileAccess.Read);
        }

        /// <summary>
        /// The name of this document
        /// </summary>
        public string DocumentName
        {
            get
            {
                return documentName;
            }
        }

        public string GetSelectionName()
        {
            return "";
        }

        #endregion

        #region IExportExecutionResult Members

        public string FileExtension
        {
            get
            {
                return ".pdf";
            }
        }


        #endregion

        #region IDisposable Members
        /// <summary>
        /// Releases resources used by this object.
        /// </summary>
        public void Dispose()
        {
            _disposed = true;
            try
            {
                // Any failure is swallowed so Dispose never throws. If a stream from GetResult is
                // still open, the delete fails and the file stays on disk, so close those streams
                // first.
                File.Delete(fileName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called by garbage collector
        /// </summary>
        ~PdfPrintExecutionResult()
        {
        }
        #endregion
    }
}
