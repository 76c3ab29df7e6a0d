namespace QuaneRaControls
{
    /// <summary>
    /// The interface for external data. The class that use this Interface are the editable <see cref="TreeItemDataExt"/> and the static <see cref="TreeItemData"/>.
    /// </summary>
    public interface ITreeItemData
    {
        /// <summary>
        /// Item data enumerates its children, so one root item can fill a whole tree.
        /// </summary>
        System.Collections.IEnumerator GetEnumerator();
        int GetChildCount();
        string GetText();
        string GetTooltip();


        /// <summary>
        /// when invoked on root this method should return the data-tree size (recusive children count)
        /// </summary>
        object GetUserData();
        /// <summary>
        /// Each icon type can have its own image index.
        /// </summary>
        int GetIconIndex(IconType icon);


        /// <summary>
        /// should compare this Item with the parameter (other).
        /// </summary>
        /// <param name="other">The other item to compare probably with other item in the collection or within the same level</param>
        /// <returns>integer less 0 when this object is smaller, 0 when both items are the same, greater 0 when this object is larger </returns>
        int CompareTo(ITreeItemData other);

        /// <summary>
        /// Called after the TreeItemData created a bound node and the bindings are complete
        /// </summary>
        /// <param name="node"></param>
        void SetTreeNode(ITreeNode node);
    }
}
