using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Defines the export services interface. 
   /// </summary>
   public interface IExportServices : IEnumerable<IExportService>
   {
      /// <summary>
      /// Gets the number of members in the collection. 
      /// </summary>
      int Count {  get; }
      
      /// <summary>
      /// Gets columns with specified unique name.
      /// </summary>
      IExportService this[string uniqueName]
      {
         get;
      }
   }      
}
