/*
 * Prints report book steps to a PDF printer through the spreadsheet callback. Each document gets a
 * new temporary file, which is set as the PDF printer's target before the print job starts. Each
 * step prints into that job, and ending the document closes the job and records the document name
 * and file path as a result. A page counter carries page numbers across reports when the book uses
 * global numbering.
 */
using System.Collections.Generic;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.OlapObjectModel;
using EltaNor.Common;



namespace EvroLix.Panes.ReportBookExecution
{
	class ReportPdfPrintExecutor : ReportExecutor
	{
		private int currentPage;
		private IBookDefinition bookDefinition;
		private string currentFileName;
		private string pdfPrinterName;

		public ReportPdfPrintExecutor(SpreadsheetConnection spreadsheet, IBookDefinition bookDefinition, bool burstDisabled)
			: base(spreadsheet, burstDisabled)
		{
			this.pdfPrinterName = null;
			Init(bookDefinition);
		}

		/// <summary>
		/// With the other constructor pdfPrinterName stays null, and it is passed as it is to
		/// SetPdfPrinterSettings.
		/// </summary>
		public ReportPdfPrintExecutor(string pdfPrinterName, SpreadsheetConnection spreadsheet, IBookDefinition bookDefinition, bool burstDisabled)
			: base(spreadsheet, burstDisabled)
		{
			this.pdfPrinterName = pdfPrinterName;
			Init(bookDefinition);
		}

		private void Init(IBookDefinition bookDefinition)
		{
			this.bookDefinition = bookDefinition;
			this.currentPage = 0;
			this.currentFileName = null;
		}

		public override bool MultipleFilesSupported
		{
			get { return true; }
		}

		public override bool HasOutput
		{
			get
			{
				// NewDocumentInternal sets the counter to 1, so this is true as soon as any
				// document has been opened.
				return currentPage > 0;
			}
		}

		protected override bool ExecuteInternal(List<SimpleMemberSelection> selections)
		{
			int printPages;

			if (bookDefinition.ReportLayoutMode == ReportLayoutMode.Override)
			{
				// The paper source is forced to the default through PdfPrintPageSizeAndSource,
				// while the size comes from the book's layout.
				spreadsheet.Callback.OverrideReportSettings(GetPaperSizeAndSource(), null, bookDefinition.ReportLayout);
			}

			EvroLix.Application.PrintErrorType error = spreadsheet.Callback.DoPrint((bookDefinition.Settings.UseGlobalPageNumbering) ? currentPage : 1, out printPages);
			// The counter advances even when printing fails. Example: starting at 1, a 3-page
			// report moves it to 4, so with global numbering the next report starts at page 4.
			currentPage += printPages;
			if (EvroLix.Application.PrintErrorType.None != error)
			{
				errors.Add(ResolveError(error, ((ILocalizableObject)spreadsheet.CurrentReport).LocalizedName));
				return false;
			}
			return true;
		}

		private IPaperSizeAndSource GetPaperSizeAndSource()
		{
			return new PdfPrintPageSizeAndSource(bookDefinition.ReportLayout);
		}

		protected override bool NewDocumentInternal(string documentName)
		{
			currentPage = 1;
			// GetTempFileName creates an empty file and returns its path.
			currentFileName = System.IO.Path.GetTempFileName();

			EvroLix.Application.PrintErrorType error = spreadsheet.Callback.SetPdfPrinterSettings(pdfPrinterName, currentFileName);
			if (EvroLix.Application.PrintErrorType.None != error)
			{
				errors.Add(ResolveError(error, ""));
				return false;
			}

			error = spreadsheet.Callback.StartPrintJob(documentName);
            if (EvroLix.Application.PrintErrorType.None != error)
			{
				errors.Add(ResolveError(error, ""));
				return false;
			}
			return true;
		}

		protected override void EndDocumentInternal()
		{
			spreadsheet.Callback.EndPrintJob(true);

			currentResults.Add(new PdfPrintExecutionResult(currentDocumentName, currentFileName));
		}

		protected override void AbortDocumentInternal()
		{
			spreadsheet.Callback.EndPrintJob(false);
		}

	}
}
