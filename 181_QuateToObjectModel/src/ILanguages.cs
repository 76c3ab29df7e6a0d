/*
 * The languages of a repository, reachable by culture name or by LCID, with Add taking a culture
 * and an Added event.
 */
using System;

using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel
{
   public interface ILanguages : IRepositoryObjects<ILanguage>
   {
      ILanguage this[string culture]
      {
         get;
      }
      ILanguage Add(string culture);

      ILanguage Find(int lcid);

      event EventHandler<LanguageEventArgs> Added;
   }
}
