/*
 * Gives the history collection base its menu item history entries, each built by the root's
 * factory for this root and parent.
 */
using System;

namespace AlnoLix.Tree {
	[Serializable]
	public class VisualFrameworkMenuItemHistories : HistoryCollectionBase<VisualFrameworkMenuItemHistory> {
		protected override VisualFrameworkMenuItemHistory CreateHistory() {
			return Root.Factory.CreateVisualFrameworkMenuItemHistory(Root,Parent);
		}
	} // Class
} // Namespace
