using System;

namespace EvroLix.Forms.ReportBooks
{
   /// <summary>
   /// Low nibble holds the view or definition bit, and shifts by 4 and 8 put the object kind in
   /// higher bits: Report 16, Book 32, ExportTask 256, PrintTask 512.
   /// </summary>
   [Flags]
   public enum ReportBookEditorMode 
   {
      View = 1, 
      Definition = 2,
      Report = View << 4,
      Book = Definition << 4,
      ExportTask = View << 8,
      PrintTask = Definition << 8,
      // The names the wizard and the task pages use for the same task kinds, and the page
      // options they add: a Cancel button, no book caption, no rows of the common setup.
      Printing = PrintTask,
      Export = ExportTask,
      PageSetupPrinting = PrintTask,
      PageSetupExporting = ExportTask,
      OperationCancelling = View << 12,
      ReportBookCaptionHidden = View << 13,
      CommonSetupRowsHidden = View << 14,
      // The options the client's panes (169) pass: a modal editor, no refresh of the panes.
      Modal = View << 15,
      UseNoRefresh = View << 16
   }
}
