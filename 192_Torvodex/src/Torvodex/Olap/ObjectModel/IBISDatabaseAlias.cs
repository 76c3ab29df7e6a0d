using QuateTo.NameParsing;
using QuateTo.ObjectModel;
using AlnoLix.DynamicLibLoader;
using AlnoLix.Tree;
using AlnoLix.Tools;
using Torvodex.Olap.Calculations.ObjectModel;
using Torvodex.Olap.Collections.Recursive;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.OLAP;
using EltaNor.DatabaseObjectProvider;
using EltaNor.DatabaseObjectProvider.OLAP;
using EltaNor.Executing;
using EltaNor.OlapObjectModel;
using Dorveren.Reporting.DataProvider;

namespace Torvodex.Olap.ObjectModel
{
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
