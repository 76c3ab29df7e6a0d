using System;
using System.Collections.Generic;

namespace QuaneRaControls.Common
{
    // ReSharper disable InconsistentNaming
    internal class VisibleOrderComparer : IComparer<ITreeNode>
    // ReSharper restore InconsistentNaming
    {
        /// <summary>
        /// By visible order.
        /// </summary>
        /// <param name="x">
        /// lhs
        /// </param>
        /// <param name="y">
        /// rhs
        /// </param>
        /// <returns>
        /// 0 if x is equal to y, -1 if x is place before then y, +1 if x is place
        /// after y.
        /// </returns>
        public int Compare(ITreeNode x, ITreeNode y)
        {
            // Orders nodes as they appear in a top-down tree walk. Both nodes must be TreeNode,
            // since the casts below are used without a null check.
            if (x == null || y == null)
            {
                throw new ArgumentNullException();
            }

            TreeNode xx = x as TreeNode;
            TreeNode yy = y as TreeNode;
            int result;

            if (ReferenceEquals(x, y))
            {
                result = 0;
            }
            else if (ReferenceEquals(x.Parent, y.Parent))
            {
                // Siblings are ordered by their index under the shared parent.
                result = x.Index < y.Index ? -1 : 1;
            }
            else if (xx.IsChildNode(y))
            {
                result = -1;   // x is child parent, consider it first
            }
            else if (yy.IsChildNode(x))
            {
                result = 1;   // y is child parent, consider it first
            }
            else if (x.Level == y.Level)
            {
                result = Compare((TreeNode)x.Parent, (TreeNode)y.Parent);
            }
            else if (x.Level < y.Level)
            {
                // The deeper node is replaced by its parent until the levels match or an ancestor
                // relation is found.
                result = Compare(x, (TreeNode)y.Parent);
            }
            else
            {
                result = Compare((TreeNode)x.Parent, y);
            }

            return result;
        }
    }
}
