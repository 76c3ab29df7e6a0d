/*
 * Wraps data provider hierarchy nodes in a tree whose root is an MDMHierarchyRootNode holding no
 * provider node. Child nodes ask their parent for the hierarchy, so the call climbs to the root.
 * Child collections are built lazily from BISElements, which the root takes from the hierarchy
 * instead.
 */
namespace Torvodex.Olap.ObjectModel
{
   /// <summary>
   /// Hierarchy node backed by a data provider node.
   /// </summary>
   internal class MDMHierarchyNode : IMDMHierarchyNode
   {
      private global::Dorveren.Reporting.DataProvider.IHierarchyNode node;
      private MDMHierarchyNode parent;
      private MDMHierarchyNodes nodes;

      public MDMHierarchyNode(MDMHierarchyNode _parent, global::Dorveren.Reporting.DataProvider.IHierarchyNode _node)
      {
         parent = _parent;
         node = _node;
      }

      public string UniqueName
      {
         get { return node.UniqueName; }
      }

      public string DisplayName
      {
         get { return node.DisplayName; }
      }

      public string Description
      {
         get { return node.Description; }
      }

      public virtual IMDMHierarchy Hierarchy
      {
         // Recurses up the parent chain, and only the root override stops it, so a non-root node
         // needs a root ancestor.
         get { return parent.Hierarchy; }
      }

      public IMDMHierarchyNode Parent
      {
         get
         {
            // Children of the root report no parent, keeping the root node hidden.
            if (parent == null || parent.parent == null)
               return null;
            return parent;
         }
      }

      public IMDMHierarchyNodes Nodes
      {
         get
         {
            if (nodes == null)
               nodes = new MDMHierarchyNodes(this);
            return nodes;
         }
      }

      internal global::Dorveren.Reporting.DataProvider.IHierarchyNode BISNode
      {
         get { return node; }
      }

      internal virtual global::Dorveren.Reporting.DataProvider.IHierarchyNodes BISElements
      {
         get { return node.Nodes; }
      }
   }

   /// <summary>
   /// Root node of a hierarchy.
   /// </summary>
   internal class MDMHierarchyRootNode : MDMHierarchyNode
   {
      private MDMHierarchy hierarchy;

      public MDMHierarchyRootNode(MDMHierarchy _hierarchy)
         : base(null, null)
      {
         hierarchy = _hierarchy;
      }

      public override IMDMHierarchy Hierarchy
      {
         get { return hierarchy; }
      }

      /// <summary>
      /// The root's own node is null, so its children come from the provider hierarchy.
      /// </summary>
      internal override global::Dorveren.Reporting.DataProvider.IHierarchyNodes BISElements
      {
         get { return hierarchy.BISHierarchy.Nodes; }
      }
   }
}
