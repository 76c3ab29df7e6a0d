using QuateTo.Tools.Xml;
using QuateTo.ObjectModel;
using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Defines the calculated member interface
   /// </summary>
   public interface ICalculation : INamedRepositoryObject, ICheckable
   {
      /// <summary>
      /// Gets a value indicatig if the calculation can be run. Is important for hierarchy based calcs
      /// where the hierarchy may not exist anymore.
      /// </summary>
      bool IsAccessible
      {
         get;
      }

      /// <summary>
      /// Gets the definition of the calculation.
      /// </summary>
      string Definition
      {
         get;
      }

      /// <summary>
      /// Gets the Hierarchy as an object if the calculation is a hierarchy based calc.
      /// </summary>
      IHierarchy Hierarchy {  get;  set; }

      /// <summary>
      /// Gets the fully qualified perspective parent of this calculation.
      /// </summary>
      string ParentMember
      {
         set;
         get;
      }

      /// <summary>
      /// Gets the expression for the calculated member definition.
      /// </summary>
      string Expression
      {
         set;
         get;
      }

      /// <summary>
      /// Gets the solve order for the calculated member definition.
      /// </summary>
      int SolveOrder
      {
         set;
         get;
      }

      /// <summary>
      /// FormatProperty
      /// </summary>
      string Format
      {
         set;
         get;
      }

      /// <summary>
      /// Visible
      /// </summary>
      bool Visible
      {
         set;
         get;
      }

      /// <summary>
      /// Creation order
      /// </summary>
      int CreationOrder
      {
         set;
         get;
      }

      /// <summary>
      /// Gets the MDX statement for the calculated member definition.
      /// </summary>
      string MDXStatement
      {
         get;
      }

      /// <summary>
      /// Gets the fully qualified cube name for the calculated member definition.
      /// </summary>
      string CubeName
      {
         get;
      }

      /// <summary>
      /// Gets the fully qualified dimension name for the calculated member definition.
      /// </summary>
      string DimensionName
      {
         get;
      }

      /// <summary>
      /// Gets the fully qualified hierarchy name for the calculated member definition.
      /// </summary>
      string HierarchyName
      {
         get;
      }

      /// <summary>
      /// Copies the set to the clipboard.
      /// </summary>
      void Copy(XmlBuilder builder);

      /// <summary>
      /// Overwrite the content of a list with the values from the XmlLoader's current node.
      /// </summary>
      void Overwrite(XmlLoader loader);
   }
}
