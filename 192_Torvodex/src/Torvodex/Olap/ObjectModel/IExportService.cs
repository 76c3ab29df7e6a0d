using AlnoLix.ObjectModel;
using EltaNor.CommonObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Exports service.
   /// </summary>
   public interface IExportService : INamedObject, IRefreshable
   {
      /// <summary>
      /// Gets a value indicating if this object is deleted.
      /// </summary>
      bool IsDeleted
      {
         get;
      }

      /// <summary>
      /// Gets a value indicating if service is valid.
      /// </summary>
      bool IsValid
      {
         get;
      }

      /// <summary>
      /// Gets parent folder.
      /// </summary>
      IExportServiceGroup Parent
      {
         get;
      }

      /// <summary>
      /// Gets output columns.
      /// </summary>
      IOutputColumns Columns
      {
         get;
      }

      /// <summary>
      /// Gets parameters.
      /// </summary>
      IExportServiceParameters Parameters
      {
         get;
      }

      /// <summary>
      /// Gets lists.
      /// </summary>
      ILists Lists
      {
         get;
      }
   }
}
