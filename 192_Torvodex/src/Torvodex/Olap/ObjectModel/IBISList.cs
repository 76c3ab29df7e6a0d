/*
 * Declares a list bound to a BIS alias and a settable export service.
 */
using System.Collections.Generic;
using EltaNor.CommonObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   public interface IBISList : IList
   {
      IBISDatabaseAlias Alias { get; }
      IExportService ExportService { get; set; }
   }
}
