/*
 * Orders members for sorting by caption or unique name, using case-sensitive comparison in the
 * current UI culture. The result is reversed for descending order. Sort applies one comparer per
 * sorting criterion.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using EltaNor.DatabaseObjectModel;

namespace QuaneRa.Executor
{
    using ListObjectModel;

    internal sealed class MemberBaseComparer : IComparer<IMember>
    {
        private Criteria _criteria;

        public MemberBaseComparer(Criteria criteria)
        {
            _criteria = criteria;
        }

        public int Compare(IMember x, IMember y)
        {
            int result = 0;
            // A SortBy other than Caption or UName leaves the result at 0, so every pair compares
            // equal.
            if (_criteria.SortBy == SortBy.Caption)
            {
                result = string.Compare(x.Caption, y.Caption, false, Thread.CurrentThread.CurrentUICulture);
            }
            else if (_criteria.SortBy == SortBy.UName)
            {
                result = string.Compare(x.UniqueName, y.UniqueName, false, Thread.CurrentThread.CurrentUICulture);
            }

            // The DESC value used for comparison takes on the criterion's formula type when the
            // Order is a formula. Descending is applied only when the Order equals that value
            // under TypedSortOrder's == operator.
            TypedSortOrder descOrder = (TypedSortOrder)SortOrder.DESC;
            if (_criteria.Order.Type == ValueType.Formula)
            {
                descOrder = new TypedSortOrder(SortOrder.DESC.ToString(), ValueType.Formula);
            }
            if (_criteria.Order == descOrder)
            {
                result = result * -1;
            }
            return result;
        }
    }
}
