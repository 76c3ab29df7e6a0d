/*
 * Reads an export-report action result from a document element and answers the client in two
 * parts. GetResponse first writes an XML summary of the export into a session variable, then
 * returns a short "ExportReport?" reply with the token. LoadFrom must run first, or the summary
 * holds only the empty defaults set on the fields. Every call replaces the session value, so only
 * the latest export is kept there.
 */
using System.Web;
using System.Text;
using EvroLix.WebServices.Application.Classes.Document;

namespace EvroLix.WebServices.Application.Classes.ActionResult
{
    internal class ActionResultExportReport : ActionResultAction
    {
        
        private static readonly string ELEM_EXPORT_REPORT = "ExportReport";
        private static readonly string ELEM_DOCUMENAT_NAME = "documentName";
        private static readonly string ELEM_EXPORTED_REPORT_TYPE = "exportReportType";
        private static readonly string ELEM_FILE_EXTENSION = "fileExtension";
        private static readonly string ELEM_FILE_DATA = "data";

        private string _documentName = string.Empty;
        /// <summary>
        /// Copied unchanged into the ExportType element; this class never interprets the number.
        /// </summary>
        private int _exportReportType;
        private string _fileExtension = string.Empty;
        private string _data = string.Empty;

        public string DocumentName
        {
            get { return _documentName; }
        }

        public int ExportReportType
        {
            get { return _exportReportType; }
        }

        public string FileExtension
        {
            get { return _fileExtension; }
        }

        public string Data
        {
            get { return _data; }
        }

        internal override void LoadFrom(Element parentElement)
        {
            Element elemExportReport = GetChildElement(parentElement, ELEM_EXPORT_REPORT);
            // Inherited fields, including the token used in the reply, are read from the
            // ExportReport child element.
            base.LoadFrom(elemExportReport);
            _documentName = elemExportReport.GetValue(ELEM_DOCUMENAT_NAME).GetString();
            _exportReportType = elemExportReport.GetValue(ELEM_EXPORTED_REPORT_TYPE).GetInt();
            _fileExtension = elemExportReport.GetValue(ELEM_FILE_EXTENSION).GetString();
            _data = elemExportReport.GetValue(ELEM_FILE_DATA).GetString();
        }

        internal override string GetResponse(TORVODEXConnector connector,
            System.Web.UI.Page webPage,
            string buttonName,
            string range)
        {
            // Runs before the reply is built, so the session already holds the export info by the
            // time the client acts on the returned string.
            BuildExportReportInfo(webPage);
            StringBuilder buffer = new System.Text.StringBuilder();
            buffer.Append("ExportReport?");
            buffer.Append(_token.ToString());
            return buffer.ToString();
        }

        private void BuildExportReportInfo(System.Web.UI.Page webPage)
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("<ExportReportInfo>");
            strb.Append("<DocumentName>");
            // Only the document name is HTML-encoded; the extension and the export type are
            // appended as they are.
            strb.Append(webPage.Server.HtmlEncode(_documentName));
            strb.Append("</DocumentName>");
            strb.Append("<FileExtension>");
            strb.Append(_fileExtension);
            strb.Append("</FileExtension>");
            strb.Append("<Data>");
            // The data goes through Util.ToCDATA so that it is not parsed as markup inside the
            // Data element.
            strb.Append(Util.ToCDATA(_data));
            strb.Append("</Data>");
            strb.Append("<ExportType>");
            strb.Append(_exportReportType);
            strb.Append("</ExportType>");
            strb.Append("</ExportReportInfo>");

            // Overwrites any earlier value, so a second export in the same session replaces the
            // first.
            TORVODEXSessionVariables.Instance.ExtendedActionExportReportInfo = strb.ToString();
        }
    }
}
