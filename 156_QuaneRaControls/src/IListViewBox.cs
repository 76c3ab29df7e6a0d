/*
 * A view interface that adds column headers, column lines and access to columns. Columns can be
 * looked up or removed by ID or by header text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls;

/// <summary>
/// A filtered Listviewinterface
/// </summary>
public interface IListViewBox : IListViewBase
{
    bool Header { get; set; }
    int HeaderHeight { get; set; }
    bool HelpIcons { get; set; }
    bool UseStandardHelpIcons { get; set; }
    ImageList ColumnImageList { get; set; }
    bool FitLastColumn { get; set; }
    bool ColumnLines { get; set; }
    bool FullColumnLines { get; set; }
    bool ClientAreaColumnSizing { get; set; }
    Color ColumnLinesColor { get; set; }
    int ColumnCount { get; }
    int VisibleColumnCount { get; }
    int RootColumnID { get; set; }
    IColumnNode Columns { get; }

    IColumnNode GetColumn(int id);

    IColumnNode GetColumn(string headerText);

    void RemoveColumn(string headerText);

    void RemoveColumn(int id);

    void RemoveAllColumns();

    /// <summary>
    /// Both arguments are IDs, not indexes: a node ID and a column ID.
    /// </summary>
    Rectangle GetNodeBoundingRectangle(int nodeID, int columnID);
}
