/*
 * Base document for database panes that turns on node editing, refresh on change, shortcuts and
 * sorting.
 */
namespace EltaNor.Panes.DatabasePane {
	using QuaneRaControls;

	internal abstract class DatabasePaneDocument : PaneDocument {
		public DatabasePaneDocument(Pane parent):base(parent)
		{
			NodeEditMode = EditMode.EF_Enabled | EditMode.DL_RefreshOnChange | EditMode.AT_Shortcuts;
			SortingOrder = SortOrder.Enable;
		}
	}
}
