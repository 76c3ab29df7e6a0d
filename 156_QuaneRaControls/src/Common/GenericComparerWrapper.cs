/*
 * Adapts a non-generic IComparer to IComparer<INode> by passing both nodes straight to it and
 * returning its result unchanged.
 */
using System.Collections;
using System.Collections.Generic;

namespace QuaneRaControls.Common {
	internal class GenericComparerWrapper: IComparer<INode> {
		private readonly IComparer comparer;

		public GenericComparerWrapper(IComparer comparer) {
			this.comparer = comparer;
		}

		#region IComparer<INode> Members

		public int Compare(INode x, INode y) {
			return comparer.Compare(x, y);
		}

		#endregion
	}
}
