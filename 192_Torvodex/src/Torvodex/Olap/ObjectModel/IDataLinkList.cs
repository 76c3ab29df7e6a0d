/*
 * Declares a list tied to a data link database alias that callers can both read and replace.
 */
using System.Collections;
using AlnoLix.ObjectModel;
using EltaNor.DatabaseInterfaces;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Summary description for IDataLinkList.
   /// </summary>
   public interface IDataLinkList : IList
   {
      IDataLinkDatabaseAlias Alias
      {
         get;
         set;
      }
   }
}
