using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Summary description for IHierarchyFolder.
   /// </summary>
   public interface IHierarchyFolder : IOlapObject, IRefreshable
   {
      /// <summary>
      /// Gets parent
      /// </summary>
      IHierarchyFolder Parent
      {
         get;      
      }

      /// <summary>
      /// Gets the default hierarchy associated with this folder.
      /// </summary>
      IHierarchy DefaultHierarchy
      {
         get;
      }

      IHierarchyFolders Folders
      {
         get;
      }

      /// <summary>
      /// Gets hierarchy collection
      /// </summary>
      IHierarchies Hierarchies
      {
         get;
      }
   }
}
