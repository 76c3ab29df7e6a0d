namespace QuaneRaControls;

/// <summary>
/// Interface to use a local menu
/// </summary>
public interface IListViewLocalMenu : ITreeItemLocalMenu
{
    /// <summary>
    /// will be called when the nodes are about to show the menu.
    /// You should add all dynamic menuitems so you get the control part event arguents with OnMenuClick().
    /// At the moment is never better to dynamically change the toolbar for a node
    /// </summary>
    ControlPart ControlPart { set; }

    /// <summary>
    /// the selected nodes
    /// </summary>
    ITreeNodeCollection Nodes { set; }
}

/// <summary>
/// Interface to use a ToolBar
/// </summary>
public interface IListViewToolbar : ITreeItemToolbar
{
    /// <summary>
    /// will be called when the nodes are about to draw the toolbar.
    /// You should add all dynamic menuitems so you get the control part event arguents with OnMenuClick().
    /// At the moment is never better to dynamically change the toolbar for a node
    /// </summary>
    ControlPart ControlPart { set; }

    /// <summary>
    /// the selected nodes
    /// </summary>
    ITreeNodeCollection Nodes { set; }
}
