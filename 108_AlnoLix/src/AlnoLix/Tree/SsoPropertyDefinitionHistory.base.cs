/*
 * Gives the history collection base its property definition entries, each built by the root's
 * factory for this collection's root and parent.
 */
using System;

namespace AlnoLix.Tree {
	[Serializable]
	public class SsoPropertyDefinitionHistories : HistoryCollectionBase<SsoPropertyDefinitionHistory> {
		protected override SsoPropertyDefinitionHistory CreateHistory() {
			return Root.Factory.CreateSsoPropertyDefinitionHistory(Root,Parent);
		}
	} // Class
} // Namespace
