/*
 * Exports the current spreadsheet report as one string in the chosen schedule output format, for a
 * report-book run. Each ExecuteInternal call asks the spreadsheet to export with the stored
 * options. It wraps the text, the current document name, an extension derived from the format and
 * the selections in a StringExportResult. The hooks for starting, ending and aborting a document
 * do nothing.
 */
using System.Collections.Generic;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.OlapObjectModel;
using EltaNor.Common;
using EltaNor.Forms;
using EltaNor.Controls;
using EvroLix.Forms;

namespace EvroLix.Panes.ReportBookExecution
{
    internal class ReportExportExecutor : ReportExecutor
    {
        private ScheduleOutputFormat outputFormat;
        private TaskExportOptions options;
        public ReportExportExecutor(
            SpreadsheetConnection spreadsheet,
            ScheduleOutputFormat outputFormat,
            TaskExportOptions options,
            bool burstDisabled)
            : base(spreadsheet, burstDisabled)
        {
            this.outputFormat = outputFormat;
            this.options = options;
        }


        /// <summary>
        /// Multiple files are reported as supported when no options are given or the HTML is
        /// embedded.
        /// </summary>
        public override bool MultipleFilesSupported
        {
            get { return options == null || options.EmbeddedHtml; }
        }

        protected override bool ExecuteInternal(List<SimpleMemberSelection> selections)
        {
            string stringResult;
            if (spreadsheet.ExportReport(this.outputFormat, options, out stringResult))
            {
                var result = new StringExportResult(this.currentDocumentName, this.FileExtension, stringResult, selections);
                currentResults.Add(result);
                return true;
            }
            // A failed export adds an error message and produces no result.
            Errors.Add("Spreadsheet ExportReport failed.");
            return false;
        }

        private string FileExtension
        {
            get
            {
                switch (outputFormat)
                {
                    case ScheduleOutputFormat.ExcelSingleSheet:
                    case ScheduleOutputFormat.ExcelWorkbook:
                        return ".xls";
                    case ScheduleOutputFormat.HtmlDocument:
                        // HTML becomes .mht when embedded or when no options are given, and .html
                        // otherwise; formats not listed here get no extension.
                        return (options == null || options.EmbeddedHtml) ? ".mht" : ".html";
                    default:
                        return "";
                }
            }
        }
        
        protected override bool NewDocumentInternal(string documentName)
        {
            return true;
        }

        protected override void EndDocumentInternal()
        {
        }

        protected override void AbortDocumentInternal()
        {
        }
    }
}
