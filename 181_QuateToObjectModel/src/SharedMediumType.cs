namespace QuateTo.ObjectModel
{
   /// <summary>
   /// Unknown is the first member, so default(SharedMediumType) is Unknown, value 0.
   /// </summary>
   public enum SharedMediumType
   {
      Unknown,
      Sound,
      Icon,
      Picture,
      Animation,
      Movie,
      // The names the client forms (186) use.
      Image = Picture,
      // The names the spreadsheet dialogs (172) use.
      File = 6, Resource = 7,
   }
}
