/*
 * Builds a book print command that sends one report GUID and turns the XML reply into a
 * ReportBook. The parameters node gets the base class's children first, followed by an ObjGUID
 * element with the GUID text appended as given.
 */
using System;
using System.Text;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Books;

namespace EvroLix.WebServices.Commands
{
    /// <summary>Builds the book definition of a single report (the book form of what printing it produces).</summary>
    public class GetBookDefinitionForReport : BookPrintCommand
    {
        private readonly string m_sReportGUID;

        public GetBookDefinitionForReport(string reportGuid)
        {
            m_sCommandId = "BookPrintWizard_GetBookDefinitionForReport";
            m_sDescription = "Gets the ReportBookDefinition for a report.";
            m_sReportGUID = reportGuid;
        }

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<ObjGUID>").Append(m_sReportGUID).Append("</ObjGUID>");
        }

        /// <summary>
        /// Any failure in the base Execute or in loading the XML is added to Result and leaves book
        /// null; Status is read and returned after that.
        /// </summary>
        public CommandStatus Execute(out ReportBook book)
        {
            book = null;
            try
            {
                string s = string.Empty;
                Execute(out s);
                book = XmlObject.Load<ReportBook>(s);
            }
            catch (Exception e)
            {
                Result.AddError(e);
            }
            return Status;
        }
    }
}
