using EltaNor.CommonObjectModel;
using EltaNor.OlapObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Summary description for IDimension.
   /// </summary>
   public interface IDimension : IOlapObject, IRefreshable
   {
      /// <summary>
      /// Gets parent cube
      /// </summary>
      ICube Parent
      {
         get;
      }

      /// <summary>
      /// Gets default hierarchy name
      /// </summary>
      string DefaultHierarchyName
      {
         get;
      }

      /// <summary>
      /// Gets default hierarchy name
      /// </summary>
      string DefaultHierarchyUniqueName
      {
         get;
      }

      /// <summary>
      /// Gets default member name
      /// </summary>
      string DefaultMemberName
      {
         get;
      }

      /// <summary>
      /// Gets default member unique name
      /// </summary>
      string DefaultMemberUniqueName
      {
         get;
      }

      /// <summary>
      /// Gets cardinality
      /// </summary>
      long Cardinality
      {
         get;
      }

      /// <summary>
      /// Gets a flag that determines, whether dimension is virtual (in case of the Alea dms)
      /// </summary>
      bool IsVirtual
      {
         get;
      }

      /// <summary>
      /// Gets dimension settings.
      /// </summary>
      IDimensionSettings Settings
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

      /// <summary>
      /// Gets dimension's root hierarchy folder
      /// </summary>
      IHierarchyFolder RootHierarchyFolder
      {
         get;
      }

      /// <summary>
      /// Gets set collection...
      /// </summary>
      ISets Sets
      {
         get;
      }
   }
}
