/*
 * A checkable repository string with a name, a description, a fixed type and a default language.
 * It holds its per-language texts, its history and its context object. Copy writes the string into
 * an XmlBuilder, and Overwrite replaces its content from an XmlLoader.
 */
using QuateTo.Tools.Xml;
using System;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace QuateTo.ObjectModel
{
   public interface IString : IRepositoryObject, ICheckable
   {
      String Name
      {
         get;
         set;
      }

      string Description
      {
         get;
         set;
      }

      StringType Type
      {
         get;
      }

      ILanguage DefaultLanguage
      {
         get;
      }

      string LocalizedText
      {
         get;
         set;
      }

      IContextObject ContextObject
      {
         get;
      }

      ITexts Texts
      {
         get;
      }

      IHistoryCollection History
      {
         get;
      }

      void Copy(XmlBuilder builder);
      void Overwrite(XmlLoader loader);
   }
}
