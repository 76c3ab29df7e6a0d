using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls;

/// <summary>
/// An interface to provide for listviews with features for treelevel (currently as ListBox)
/// </summary>
public interface IListViewTree : IListViewBox
{
    /// <summary>
    /// HyperLinkMode sets when hyperlink cells show link styling: never, on hover or always.
    /// </summary>
    HyperLinkMode HyperLinkMode { get; set; }
    Color HyperLinkColor { get; set; }
    bool UnderlineHyperLink { get; set; }
    Control ActiveSubControl { get; }
    bool AllowSubColumns { get; set; }
    bool ToolbarVisible { get; set; }
    bool EnableToolbar { get; set; }
    IColumnNode RootColumn { get; }
    ImageList MenuToolbarImageList { get; set; }
    /// <summary>
    /// Cursors are shown for the drop positions during drag and drop.
    /// </summary>
    Cursor[] DragDropCursors { get; set; }
    bool EnableContextMenu { get; set; }

    /// <summary>
    /// Attaches a menu class for providing submenus of the local menu.
    /// </summary>
    /// <param name="menuData">a class which implemets the ITreeItemLocalMenu interface</param>
    void AttachContextMenu(IListViewLocalMenu menuData);

    /// <summary>
    /// Attaches a toolbar class for providing custom toolbars for toolbar
    /// </summary>
    /// <param name="toolbarData">a class which implemets the ITreeItemToolbar interface</param>
    void AttachToolbar(IListViewToolbar toolbarData);

    /// <summary>
    /// Use <see cref="ICustomControl"/> interface
    /// </summary>
    /// <param name="control"></param>
    void AttachCustomControl(ICustomControl control);

    /// <summary>
    /// Activates editing for the selected nodes in the selected column
    /// </summary>
    void PerformEdit();
}

/// <summary>
/// interface for defining a control to be used in the column items
/// </summary>
public interface ICustomControl
{
    /// <summary>
    /// MUST return false when user does not want to see Control 
    /// </summary>
    bool Visible { get; }

    /// <summary>
    /// MUST return the height of the Control
    /// </summary>
    int Height { get; }

    /// <summary>
    /// MUST return a collection of the controls to be drawn.
    /// Typically just the master conainer for the control is placed in the collection.
    /// </summary>
    System.Collections.ICollection Controls { get; }

    /// <summary>
    /// gets called everytime it needs to be redrawn
    /// </summary>
    void OnResize(Size size);

    /// <summary>
    /// gets called everytime it needs to be redrawn
    /// </summary>
    void OnPaint(Graphics g);
}
