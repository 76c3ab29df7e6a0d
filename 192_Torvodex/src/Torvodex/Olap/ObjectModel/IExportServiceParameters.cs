using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Defines the export service parameters interface.
   /// </summary>
   public interface IExportServiceParameters : IEnumerable<IExportServiceParameter>
   {
      /// <summary>
      /// Gets the number of elements in the collection.
      /// </summary>
      int Count 
      { 
         get;
      }
      
      /// <summary>
      /// Gets scalar value lookup with specified unique name.
      /// </summary>
      IExportServiceParameter this[string uniqueName]
      {
         get;
      }
   }      
}
