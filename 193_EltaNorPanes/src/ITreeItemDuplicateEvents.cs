namespace EltaNor.Panes
{
  /// <summary>
  /// Interface pro události ohledně kopírování duplikace položek stromu.
  /// </summary>
  public interface ITreeItemDuplicateEvents
  {
    /// <summary>
    /// Invokes duplicate operation.
    /// </summary>
    void InvokeDuplicateOperation();

    /// <summary>
    /// Called from duplicate handler when the node is about to duplicate.
    /// </summary>
    /// <param name="itemData">
    /// Duplicated item data.
    /// </param>
    /// <param name="newParentNode">
    /// New parent node.
    /// </param>
    /// <returns>
    /// True if duplication is allowed.
    /// </returns>
    bool NodeDuplicating(out QuaneRaControls.ITreeItemData itemData,
      out QuaneRaControls.ITreeNodeExt2 newParentNode);

    /// <summary>
    /// Called from duplicate handler when the node is created.
    /// </summary>
    /// <param name="node">
    /// Duplicated item node.
    /// </param>
    void NodeDuplicated(QuaneRaControls.ITreeNodeExt2 node);
  }
}
