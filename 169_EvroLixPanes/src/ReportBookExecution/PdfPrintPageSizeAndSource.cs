/*
 * Read-only adapter over an IPaperSize that passes the paper size settings through and always
 * reports the printer's default paper source. Its setters throw NotImplementedException.
 */
using System;
using EltaNor.ObjectModel.bridaLor;
using System.Drawing.Printing;
using EltaNor.Common;

namespace EvroLix.Panes.ReportBookExecution
{
	class PdfPrintPageSizeAndSource : IPaperSizeAndSource, IPaperSize
	{
		private IPaperSize paperSize;

		internal PdfPrintPageSizeAndSource(IPaperSize paperSize)
		{
			this.paperSize = paperSize;
		}

		public bool UseDefaultPaperSize
		{
			get { return this.paperSize.UseDefaultPaperSize; }
			set { throw new NotImplementedException(); }
		}

		public PaperSize PaperSize
		{
			get { return this.paperSize.PaperSize; }
			set { throw new NotImplementedException(); }
		}

		public bool UseDefaultPaperSource
		{
			// Fixed at true, matching the default source that PaperSource returns.
			get { return true; }
		}

		public PaperSource PaperSource
		{
			get { return PaperSources.DefaultSource; }
			set { throw new NotImplementedException(); }
		}
	}
}
