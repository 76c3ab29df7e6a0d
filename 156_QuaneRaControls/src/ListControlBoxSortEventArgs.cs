/*
 * Event data for a sort on one column, adding the requested sort order to the column id held by
 * the base class.
 */
namespace QuaneRaControls {
	public sealed class ListControlBoxSortEventArgs: ListControlBoxEventArgs {
		readonly SortOrder _sortOrder = SortOrder.None;

		internal ListControlBoxSortEventArgs(int columnId, SortOrder sortOrder)
			: base(columnId) {
			_sortOrder = sortOrder;
		}

		public SortOrder SortingOrder { get { return _sortOrder; } }
	}
}
