using AlnoLix.ObjectModel;
using AlnoLix.Tools;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.OlapObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Summary description for IOleDbDataLinkDatabaseAlias.
   /// </summary>
   public interface IDataLinkDatabaseAlias : IDatabaseAlias
   {
      /// <summary>
      /// Gets corresponding Globallist objects
      /// </summary>
      ILists Lists
      {
         get;
      }
   }
}
