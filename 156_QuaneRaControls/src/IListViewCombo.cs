using System.Drawing;

namespace QuaneRaControls;

/// <summary>
/// A filtered Listviewinterface
/// </summary>
public interface IListViewCombo : IListViewBase
{
    /// <summary>
    /// Allows setting the size of the dropdown window.
    /// </summary>
    Size DropDownSize { get; set; }

    /// <summary>
    /// Returns the height of the dropdown window (taken from parent ListViewCombo>
    /// </summary>
    int DropDownHeight { get; set; }

    /// <summary>
    /// Returns true when the combobox is dropped
    /// </summary>
    bool DroppedDown { get; }

    /// <summary>
    /// Allows setting the editable behavior of the combobox.
    /// </summary>
    bool AllowEdit { get; set; }

    /// <summary>
    /// When true typing nonexistent text autogenerates and adds a node with the right text. Use <see cref="IEventCallbackCombo.NodeAdded(ITreeNode)"/> for getting added nodes <c>Default</c>: false
    /// </summary>
    bool AutoAddNode { get; set; }

    /// <summary>
    /// When true a searched node is found with respect to case sensitivity and 
    /// if found the name of the node is changed with the typed text respecting the case.
    /// </summary>
    bool AutoRenameNode { get; set; }

    /// <summary>
    /// When true the the dropdown button is not shown.
    /// </summary>
    bool SimpleComboMode { get; set; }

    /// <summary>
    /// Allows setting the index or retrieving the index for the icon for the edit box text.
    /// </summary>
    int Icon { get; set; }
}
