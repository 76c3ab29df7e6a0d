using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls
{
    /// <summary>
    /// Hidden implementation interface for treecolumns
    /// </summary>
    interface ITreeColumn
    {
        /// <summary>
        /// Width of optional column in pixel. Perhaps this is column specific. e.g. Column "Hyperlink" - look etc.
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Is this column sortable? If so sorting will be automatic and while sorting setting this to false will not fill
        /// the sorting symbol. Example: Column "Status" Value symbol for etc.
        /// </summary>
        bool IsSortable { get; set; }

        /// <summary>
        /// Is this column editable? If so editing will be automatic. Example: Column "Status" Value symbol for etc.
        /// </summary>
        bool IsSizable { get; set; }

        /// <summary>
        /// Header settings are drawn in the column header; item settings apply to every cell in the
        /// column.
        /// </summary>
        string HeaderText { get; set; }
        Font HeaderFont { get; set; }
        Color HeaderColor { get; set; }
        int HeaderIcon { get; set; }
        Font ItemFont { get; set; }
        SolidBrush ItemBrush { get; set; }
        HorizontalAlignment ItemAlignment { get; set; }
    }


    /// <summary>
    /// IColumnNode is the interface for columns that use <see cref="IListTreeDocument"/>
    /// See interface <see cref="INode"/> for more information
    /// </summary>
    public interface IColumnNode : INode
    {
        /// <summary>
        /// Width is in pixels.
        /// </summary>
        int Width { get; set; }
        bool AutoFitToText { set; }
        bool IsSortable { get; set; }
        bool IsSizable { get; set; }
        string HeaderText { get; set; }
        Font HeaderFont { get; set; }
        Color HeaderColor { get; set; }
        int HeaderIcon { get; set; }
        Font ItemFont { get; set; }
        Color ItemColor { get; set; }
        HorizontalAlignment ItemAlignment { get; set; }
        IColumnNode this[int index] { get; }
        /// <summary>
        /// docColumnId is the document's data column id, which chooses the text each node shows in
        /// this column.
        /// </summary>
        IColumnNode AddColumn(int docColumnId);
        /// <summary>
        /// columnIsParent lets this column hold sub-columns.
        /// </summary>
        IColumnNode AddColumn(int docColumnId, bool columnIsParent);
        IColumnNode AddColumn(int docColumnId, string text);
        IColumnNode AddColumn(int docColumnId, string text, bool columnIsParent);
        IColumnNode AddColumn(int docColumnId, int width);
        IColumnNode AddColumn(int docColumnId, string text, int width);

        /// <summary>
        /// get a special column node by ID
        /// </summary>
        /// <param name="id">see <see cref="ITreeNode.ID"/></param>
        /// <returns>the special column node or null</returns>
        IColumnNode GetColumn(int id);

        /// <summary>
        /// get a special column node by HeaderText 
        /// </summary>
        /// <param name="headerText">see <see cref="HeaderText"/></param>
        /// <returns>the special column node or null</returns>
        IColumnNode GetColumn(string headerText);

        /// <summary>
        /// Removing a column from the view leaves the document data intact.
        /// </summary>
        void RemoveColumn(int id);

        void RemoveColumn(string headerText);
    }
}
