/*
 * Gives the history collection base its action history entries, each created by the root's factory
 * for this root and parent.
 */
using System;

namespace AlnoLix.Tree {
	[Serializable]
	public class VisualFrameworkActionHistories : HistoryCollectionBase<VisualFrameworkActionHistory> {
		protected override VisualFrameworkActionHistory CreateHistory() {
			return Root.Factory.CreateVisualFrameworkActionHistory(Root,Parent);
		}
	} // Class
} // Namespace
