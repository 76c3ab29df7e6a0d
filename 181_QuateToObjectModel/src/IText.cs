/*
 * One text of a string, with a Guid ID and a settable language and text. Delete, check out, check
 * in and undo check out each report success as a bool.
 */
using System;

namespace QuateTo.ObjectModel
{
   public interface IText
   {
      Guid ID
      {
         get;
      }

      ILanguage Language
      {
         get;
         set;
      }

      string Text
      {
         get;
         set;
      }

      bool Delete();

      bool CheckOut();

      bool CheckIn();

      bool UndoCheckOut();

      event EventHandler<EventArgs> Deleted;
   }
}
