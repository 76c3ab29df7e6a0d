using System;
using System.Text;

using EvroLix.WSDataProvider;

namespace EvroLix.WebServices.Commands
{
    public class ExecuteReportPrint : BookPrintCommand
    {
        string m_sReportFileName;
        protected EvroLix.WSDataProvider.Schedules.ScheduledTaskDefinition m_ScheduledTask;

        public ExecuteReportPrint()
        {
            // Set base class ID.
            m_sCommandId = "ExecuteReportPrint";

            m_sDescription = "Prints the current report.";

        }

        /// <summary>
        /// Gets or sets the pdf filename parameter.
        /// </summary>
        public string ReportFileName
        {
            get { return m_sReportFileName; }
            set { m_sReportFileName = value; }
        }

        /// <summary>
        /// Gets or sets the scheduled task parameter.
        /// </summary>
        public EvroLix.WSDataProvider.Schedules.ScheduledTaskDefinition CurrentScheduledTask
        {
            get { return m_ScheduledTask; }
            set { m_ScheduledTask = value; }
        }

        /// <summary>
        /// OnWriteParametersNodeChildren implementation.
        /// </summary>
        /// <param name="buffer">Request buffer, a StringBuilder.</param>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);

            if (m_ScheduledTask != null)
            {
                buffer.Append("<ScheduledTask>");
                // The ScheduledTask element is left out entirely when no task is set.
                buffer.Append(m_ScheduledTask.Save());
                buffer.Append("</ScheduledTask>");
            }

            buffer.Append("<FileName>");
            buffer.Append(m_sReportFileName);
            buffer.Append("</FileName>");
        }

        /// <summary>
        /// Executes the current report print command.
        /// </summary>
        /// <param name="pdfFileName">The report file name</param>
        /// <returns></returns>
        public CommandStatus Execute(out string pdfFileName)
        {
            pdfFileName = string.Empty;

            try
            {

                object pages = null;
                string sPdfFile = string.Empty;

                // The file name the engine returns and the pages are discarded; the caller gets
                // the ReportFileName that was set beforehand.
                Execute(out sPdfFile, out pages);

                pdfFileName = this.ReportFileName;

            }
            catch (Exception e)
            {
                // Failures are recorded in Result, and pdfFileName stays empty.
                Result.AddError(e);
            }

            return Status;
        }
    }
}
