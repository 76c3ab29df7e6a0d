namespace EltaNor.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using QuaneRaControls;

    /// <summary>
    /// Provides the ability to compare <see cref="ITreeNode.UserData"/> of type T in order to sort user data within <see cref="ITreeNodeList"/>
    /// </summary>
    /// <typeparam name="T">type of the nodes user data</typeparam>
    public class ListDocumentComparer<T> : IComparer, IComparer<ITreeNode> where T : class
    {
        /// <summary>
        /// instantiates a new <see cref="ListDocumentComparer{T}"/>
        /// </summary>
        /// <param name="comparison">the delegate that represents the rules to be used for sorting</param>
        public ListDocumentComparer(Comparison<T> comparison, bool handlesNull = false)
        {
            this._comparison = comparison;
            this._handlesNull = handlesNull;
        }

        /// <summary>
        /// Arguments that are not ITreeNode become null and so compare equal to everything.
        /// </summary>
        public int Compare(object x, object y)
        {
            return this.Compare(x as ITreeNode, y as ITreeNode);
        }

        /// <summary>
        /// A null node compares equal to any node. Unless handlesNull is set, nodes whose UserData
        /// is not a T also compare equal. With handlesNull set, the comparison must accept null
        /// arguments.
        /// </summary>
        public int Compare(ITreeNode x, ITreeNode y)
        {
            if(x == null || y == null)
            {
                return 0;
            }

            // The "as" cast turns UserData of any other type into null.
            T firstObject = x.UserData as T;
            T secondObject = y.UserData as T;

            if (!this._handlesNull)
            {
                if (firstObject == null || secondObject == null)
                {
                    return 0;
                }
            }

            return this._comparison(firstObject, secondObject);
        }

        private Comparison<T> _comparison;
        private bool _handlesNull;
    }
}
