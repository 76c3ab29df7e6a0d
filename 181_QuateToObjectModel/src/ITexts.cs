/*
 * The enumerable texts of a string, reachable by position, Guid, language object or culture name.
 * Add creates a text for a language, Refresh reports success as a bool, and there are Added and
 * Refreshed events.
 */
using System;
using System.Collections.Generic;

namespace QuateTo.ObjectModel
{
   public interface ITexts : IEnumerable<IText>
   {
      int Count
      {
         get;
      }

      IText this[int index]
      {
         get;
      }

      IText this[Guid guid]
      {
         get;
      }

      IText this[ILanguage language]
      {
         get;
      }

      IText this[string culture]
      {
         get;
      }

      IText Add(ILanguage language, string text);

      bool Refresh();

      event EventHandler<TextEventArgs> Added;

      event EventHandler<EventArgs> Refreshed;
   }
}
