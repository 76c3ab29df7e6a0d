namespace QuateTo.ObjectModel
{
   /// <summary>
   /// Generic is the first member, so default(StringType) is Generic, value 0.
   /// </summary>
   public enum StringType
   {
      Generic,
      FolderName,
      ReportName,
      PointOfViewName,
      BookFolderName,
      BookName,
      ScheduledTaskName,
      Description,
      // The names the spreadsheet dialogs (172) use.
      Manual = 8, Custom = 9,
   }
}
