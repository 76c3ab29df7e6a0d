using System;
using System.Collections.Generic;
using QuateTo.ObjectModel;

namespace QuaneRa.Designers
{
    /// <summary>
    /// Provides variables by name sorting.
    /// </summary>
    internal class VariableComparer :
        IComparer<IVariableBase>
    {
        #region IComparer<IVariableBase> Members

        /// <summary>
        /// Compares the specified variables.
        /// </summary>
        /// <param name="x">The first variable.</param>
        /// <param name="y">The second variable.</param>
        /// <returns></returns>
        public int Compare(IVariableBase x, IVariableBase y)
        {
            // System variables sort ahead of all others; within each group variables are ordered
            // by unique name.
            if (x.IsSystemVariable && !y.IsSystemVariable)
            {
                return -1;
            }
            if (y.IsSystemVariable && !x.IsSystemVariable)
            {
                return 1;
            }

            // Uses the culture-sensitive string comparison of the unique names; for example "A"
            // sorts before "B".
            return x.UniqueName.CompareTo(y.UniqueName);
        }

        #endregion
    }
}
