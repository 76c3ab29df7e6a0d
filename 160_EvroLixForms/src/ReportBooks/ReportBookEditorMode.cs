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
      PrintTask = Definition << 8
   }
}
