/*
 * Holds one exported report as text and hands it out as a UTF-8 stream, together with its document
 * name, its extension and a name suffix built from the member selections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using EltaNor.OlapObjectModel;

namespace EvroLix.Panes.ReportBookExecution
{
    internal class StringExportResult : IExportExecutionResult
    {
        private string documentName;
        private string fileExtension;
        private string result;
        private List<SimpleMemberSelection> selections;
        internal StringExportResult(string documentName, string fileExtension, string result, List<SimpleMemberSelection> selections)
        {
            this.documentName = documentName;
            this.fileExtension = fileExtension;
            this.result = result;
            // The list is copied, so later changes to the caller's list do not affect this result.
            this.selections = new List<SimpleMemberSelection>(selections);
        }

        public ResultType Type
        {
            get { return ResultType.Export; }
        }

        /// <summary>
        /// Each call builds a new stream holding the UTF-8 byte order mark followed by the encoded
        /// text.
        /// </summary>
        public Stream GetResult()
        {
            var resultBytes = Encoding.UTF8.GetBytes(StringResult);
            var resultBytesWithPreamble = Encoding.UTF8.GetPreamble().Concat(resultBytes).ToArray();
            Stream memStream = new MemoryStream(resultBytesWithPreamble);
            return memStream;
        }

        public string DocumentName
        {
            get { return documentName; }
        }

        public string StringResult
        {
            get { return result; }
        }

        /// <summary>
        /// Adds each selection caption with a leading underscore and turns spaces into underscores,
        /// e.g. captions "Q1" and "North Region" give "_Q1_North_Region"; no selections give an
        /// empty string.
        /// </summary>
        public string GetSelectionName()
        {
            string result = "";
            foreach (SimpleMemberSelection sel in this.selections)
            {
                result += "_" + sel.Selection.Caption;
            }
            result = result.Replace(" ", "_");
            return result;
        }

        public string FileExtension
        {
            get { return fileExtension; }
        }


        public void Dispose()
        {
        }
    }
}
