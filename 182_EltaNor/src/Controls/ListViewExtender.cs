namespace EltaNor.Controls
{
    using QuaneRaControls;
    using EltaNor.Common;

    /// <summary>
    /// Extension helpers for the tree list controls. They set one icon for all node states, read
    /// typed user data, read the first selected item and enum combo values, and find a node by its
    /// user data with a depth-first search that expands nodes as it goes.
    /// </summary>
    public static class ListViewExtender
    {
        /// <summary>
        /// The same image index is used for the standard, opened, highlighted and
        /// opened-highlighted states, so the icon does not change when the node is expanded or
        /// highlighted.
        /// </summary>
        public static void SetNodeIcon(this ITreeNode node, Images icon)
        {
            node.StandardIcon = (int) icon;
            node.OpenedIcon = (int) icon;
            node.HighlightIcon = (int) icon;
            node.OpenedHighlightIcon = (int) icon;
        }

        public static void SetNodeIcon(this ITreeNode node, int icon)
        {
            node.StandardIcon = icon;
            node.OpenedIcon = icon;
            node.HighlightIcon = icon;
            node.OpenedHighlightIcon = icon;
        }


        /// <summary>
        /// This is a direct cast. It throws if UserData is not a T, and throws a
        /// NullReferenceException if the node is not an ITreeNode.
        /// </summary>
        public static T Data<T>(this INode node) 
        {
            return (T) (node as ITreeNode).UserData;
        }


        /// <summary>
        /// Only the first selected node's user data is returned. If there is no selection, the
        /// result is null.
        /// </summary>
        public static object GetSelectionUserData(this ListDocTree tree)
        {
            var selection = tree.GetSelection();
            if (selection != null && selection.Count > 0)
            {
                return selection[0].UserData;
            }
            return null;
        }

        /// <summary>
        /// The combo item at the given index must be an EnumNodeItem&lt;T&gt;. Otherwise the
        /// as-cast gives null and reading Value throws.
        /// </summary>
        public static T ComboItem<T>(this ITreeNodeExt2 node, int column, int index)
            where T : struct
        {
            return (node.GetComboItems(column).GetValue(index) as EnumNodeItem<T>).Value;
        }


        /// <summary>
        /// Matching uses reference equality on user data. The result is the first match in
        /// depth-first order, or null if none is found.
        /// </summary>
        public static ITreeNode FindUserData(this ListDocBase tree, object userData)
        {
            return InternalFindUserData(tree.RootNode, userData);
        }

        public static ITreeNodeExt FindUserData(this ListDocBox tree, object userData)
        {
            return InternalFindUserData(tree.RootNode, userData) as ITreeNodeExt;
        }

        public static ITreeNodeExt2 FindUserData(this ListDocTree tree, object userData)
        {
            return InternalFindUserData(tree.RootNode, userData) as ITreeNodeExt2;
        }

        private static ITreeNode InternalFindUserData(ITreeNode node, object userData)
        {
            foreach (ITreeNode child in (INode)node)
            {
                if (child.UserData == userData)
                    return child;

                // Each child that does not match is set to opened before its children are checked,
                // so the search leaves the visited branches expanded.
                child.Opened = true;
                if (child.HasChildren)
                {
                    ITreeNode subNode = InternalFindUserData(child, userData);
                    if (subNode != null)
                        return subNode;
                }
            }
            // Null here means the subtree has no match, and the caller then goes on to the next
            // sibling.
            return null;
        }
    }
}
