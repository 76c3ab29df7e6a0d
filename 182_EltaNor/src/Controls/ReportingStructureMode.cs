using System;

namespace EltaNor.Controls
{
   /// <summary>
   /// Enumerates the several combinations of containers and objects of the report objects.
   /// </summary>
   [Flags()]
   public enum ReportingStructureMode
   {

      /// <summary>
      /// Shows no objects in the structure.
      /// </summary>
      None = 0,

      StandardReport = 1,
      StandardReportLink = 2,
      StandardReportSnapshot = 4,
      StyleReport = 8,
      Template = 16,

      /// <summary>
      /// Shows standard folder objects of the structure.
      /// </summary>
      StandardFolder = 32,

      /// <summary>
      /// Shows sub folder objects of the structure.
      /// </summary>
      SubFolder = 64,

      /// <summary>
      /// Shows template folder objects of the structure.
      /// </summary>
      TemplateFolder = 128,

      /// <summary>
      /// Shows style folder objects of the structure.
      /// </summary>
      StyleFolder = 256,

      /// <summary>
      /// Shows report catalog objects of the structure.
      /// </summary>
      ReportCatalog = 512,


      /// <summary>
      /// Empty (1024) is not part of All, so it has to be added on its own.
      /// </summary>
      Empty = 1024,

      /// <summary>
      /// + is safe here and in the paths below only because the operands share no bits. For
      /// example, StandardReportPath = 1 + 2 + 4 + 32 + 64 = 103.
      /// </summary>
      Report = StandardReport + StandardReportLink + StandardReportSnapshot + StyleReport + Template,
      StandardFolderPath = SubFolder + StandardFolder,
      StyleFolderPath = SubFolder + StyleFolder,
      TemplateFolderPath = SubFolder + TemplateFolder,

      /// <summary>
      /// | is needed because SubFolder (64) is in all three paths. 32 | 64 | 128 | 256 gives 480,
      /// while summing the paths would add 64 three times, giving 608 and setting the ReportCatalog
      /// bit (512).
      /// </summary>
      Folder = StyleFolderPath | TemplateFolderPath | StandardFolderPath,
      StandardReportPath = StandardReport + StandardReportLink + StandardReportSnapshot + StandardFolderPath,
      StyleReportPath = StyleReport + StyleFolderPath,
      TemplatePath = Template + TemplateFolderPath,

      /// <summary>
      /// All = 31 | 480 | 512 = 1023.
      /// </summary>
      All = Report | Folder | ReportCatalog,

      /// <summary>
      /// The browser modes of the object properties' report editors (191): the access browser flag,
      /// and the report kinds each editor lets the user select.
      /// </summary>
      AccessBrowser = 2048,
      StyleSheetSelectionBrowser = StyleReport,
      ReportSelectionBrowser = Report,
      // The names the spreadsheet dialogs (172) use.
      SingleReports = StandardReport, CompositeReports = 4096, TableReports = 8192,
   }

}
