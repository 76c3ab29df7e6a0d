/*
 * A collection of repository strings. The Add overloads create a string from a name and text,
 * optionally with a StringType and a language, or copy it from another string. Paste adds strings
 * read from an XmlLoader, with an ID manager for their context objects.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;

using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace QuateTo.ObjectModel
{
   public interface IStrings : IRepositoryObjects<IString>
   {
      IString Add(string name, string text);
      
      IString Add(string name, ILanguage language, String text);

      IString Add(StringType type, string name, string text);

      IString Add(StringType type, string name, ILanguage language, string text);

      IString Add(IString source);

      IList<IString> Paste(XmlLoader loader, ContextObjectIDManager updater);

      event EventHandler<StringEventArgs> Added;
   }
}
