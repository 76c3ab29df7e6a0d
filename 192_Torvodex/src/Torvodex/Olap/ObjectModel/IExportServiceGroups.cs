using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Defines the model service group collection type.
   /// </summary>
   public interface IExportServiceGroups : IEnumerable<IExportServiceGroup> 
   {
      /// <summary>
      /// Returns the number of objects in the collection.
      /// </summary>
      int Count { get; }

      /// <summary>
      /// Returns the element at a specific name index.
      /// </summary>
      IExportServiceGroup this[string name]
      {
         get;
      }
   }
}
