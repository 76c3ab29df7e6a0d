/*
 * Declares a database alias that exposes export service groups and finds a service by name.
 */
using QuateTo.ObjectModel;
using AlnoLix.Tree;
using AlnoLix.Tools;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.OlapObjectModel;
using Dorveren.Reporting.DataProvider;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// FindService takes only a name, and how it searches the groups is left to the implementation.
   /// </summary>
   public interface IBISDatabaseAlias : IDatabaseAlias
   {
      /// <summary>
      /// Groups collection.
      /// </summary>
      IExportServiceGroups Groups
      {
         get;
      }

      /// <summary>
      /// Find service by name.
      /// </summary>
      IExportService FindService(string name);
   }
}
