using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Export service group.
   /// </summary>
   public interface IExportServiceGroup : INamedObject, IRefreshable
   {
      /// <summary>
      /// Gets a value indicating if this object is deleted.
      /// </summary>
      bool IsDeleted
      {
         get;
      }

      /// <summary>
      /// Gets alias.
      /// </summary>
      IDatabaseAlias Alias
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
      /// Gets folder collection.
      /// </summary>
      IExportServiceGroups Groups
      {
         get;
      }

      /// <summary>
      /// Gets exports service collection.
      /// </summary>
      IExportServices Services
      {
         get;
      }
   }
}
