using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuaneRaControls;

/// <summary>
/// Base interface for alle listviews.
/// Followings (far from complete) descriptions currently apply to listbox only.
/// Use of the base interface is enough, when column are implemented in the future
/// the interface will be setted depending on the View to DesignEditor(errs)
/// </summary>
public interface IListViewBase
{
    /// <summary>
    /// Appearance is the preferred style; AppearanceFallback is used where the first is
    /// unavailable.
    /// </summary>
    XPStyle Appearance { get; set; }
    XPStyle AppearanceFallback { get; set; }
    bool AllowTooltips { get; set; }
    int TooltipDuration { get; set; }
    BorderStyle BorderStyle { get; set; }
    Color BorderColor { get; set; }
    bool Caption { get; set; }
    Color CaptionBackColor { get; set; }
    Color CaptionTextColor { get; set; }
    Font CaptionFont { get; set; }
    int CaptionHeight { get; set; }
    string CaptionText { get; set; }
    int CaptionIconIndex { get; set; }
    bool VerticalScrollBar { get; set; }
    bool HorizontalScrollBar { get; set; }
    bool FullRowSelect { get; set; }

    /// <summary>
    /// Defines the type(behavior) of selection for the the view <c>Default</c>: ms_None
    /// </summary>
    SelectionMode SelectionMode { get; set; }

    /// <summary>
    /// Allows to setting the selection color
    /// </summary>
    Color SelectionColor { get; set; }

    /// <summary>
    /// Allows setting the style of the cursor. <c>Default</c>: AUTO_COLOR
    /// </summary>
    DashStyle CursorStyle { get; set; }

    /// <summary>
    /// Allows setting the cursor color.  otherwise a color is calculated based on the background color.
    /// </summary>
    Color CursorColor { get; set; }

    /// <summary>
    /// Allows setting the font of the items. <c>Default</c>: Microsoft-Sans-Serif 8pt Regular
    /// </summary>
    Font ItemFont { get; set; }

    /// <summary>
    /// Allows setting the font color of the items text.
    /// </summary>
    Color ItemFontColor { get; set; }

    /// <summary>
    /// Allows setting the font color of the selected items text.
    /// </summary>
    Color ItemFontColorSelected { get; set; }

    /// <summary>
    /// Allows setting the background color of disabled elements. Set to Color.Empty to use parent background color.
    /// </summary>
    Color DisabledItemBackgroundColor { get; set; }

    /// <summary>
    /// Allows setting wheter rowlines are show. <c>Default</c>: false
    /// </summary>
    RowLinesMode RowLinesMode { get; set; }

    /// <summary>
    /// allows setting or retrieving the color to draw the row lines
    /// </summary>
    Color RowLinesColor { get; set; }

    /// <summary>
    /// When True sets the minimum height to the max size of the item text. <c>Default</c>: false
    /// </summary>
    bool AutoFitRow { get; set; }

    /// <summary>
    /// Allows setting the height of the row.
    /// </summary>
    int RowHeight { get; set; }

    /// <summary>
    /// Allows setting the indent. <c>Default</c>: 20
    /// </summary>
    int Indent { get; set; }

    /// <summary>
    /// Returns or sets the position where the beginning indention is started. <c>Default</c>: 0
    /// </summary>
    int InitialIndent { get; set; }

    /// <summary>
    /// TreeLines turns on lines joining nodes; TreeLinesForRootItem depends on it.
    /// </summary>
    bool TreeLines { get; set; }
    Color TreeLinesColor { get; set; }

    /// <summary>
    /// When True This has impact only when <see cref="TreeLines"/> is actived.
    /// Setting this, a line is also drawn between the Root item and the first level child item.
    /// </summary>
    bool TreeLinesForRootItem { get; set; }

    /// <summary>
    /// Allows setting the visibility of the checkboxes for the node.
    /// </summary>
    bool CheckBoxes { get; set; }

    /// <summary>
    /// When true (Default) the icon of the node is shown. 
    /// </summary>
    bool ShowNodeIcon { get; set; }

    /// <summary>
    /// Allows setting a imagelist with the icons for the nodes. (Unable to do handle large iconsizes)
    /// </summary>
    ImageList IconImageList { get; set; }

    /// <summary>
    /// returns the document linked to this view, use <c>IListDocument Doc</c> for proper handling
    /// </summary>
    IListBaseDocument UsedDocument { get; set; }

    /// <summary>
    /// allows to get information how the document is used, either registered or shared
    /// </summary>
    DocViewRelation DocumentUsage { get; }

    /// <summary>
    /// When true the tree is revert that means the tree is generated reverse (<c>ancient</c> -> <c>Subnode</c>)
    /// </summary>
    bool InvertHierarchy { get; set; }

    /// <summary>
    /// Returns or sets the first visible ITreeNode like using <i>compatible</i> properties like Items for ListBox
    /// </summary>
    ITreeNode FirstVisibleNode
    {
        get; set;
    }

    /// <summary>
    /// width in pixel of the rowlines if used. this is for future compatibilty when nodes could be added on the same level with different icon sizes
    /// </summary>
    public int RowLinesWidth { get; set; }

    /// <summary>
    /// allows setting and returns the visibility state
    /// </summary>
    bool Visible { get; set; }

    /// <summary>
    /// allows setting and returns active state
    /// </summary>
    bool Enabled { get; set; }

    /// <summary>
    /// Returns the QuickSearch
    /// </summary>
    QuickSearch QuickSearch { get; }

    /// <summary>
    /// When true, collapsing a branch that holds the selection moves the selection to its parent.
    /// </summary>
    bool SelectParentOnCollapse { get; set; }
}
