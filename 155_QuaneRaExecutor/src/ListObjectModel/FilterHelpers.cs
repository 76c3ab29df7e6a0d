/*
 * Treats a complex filter as active only when it is non-null and enabled itself. It also needs at
 * least one enabled plain filter directly inside it, or a nested complex filter that is active by
 * the same rule.
 */
using System.Linq;
using System.Collections.Generic;

namespace QuaneRa.Executor.ListObjectModel
{
    internal static class FilterHelpers
    {
        public static bool IsEnabled(this ComplexFilter complexFilter)
        {
            if (complexFilter == null)
                return false;

            if (!complexFilter.Enable.Value)
                return false;

            //at least one filter or complex filter is enabled
            if (complexFilter.Filters.Where(x => x is Filter).Cast<Filter>().Any(f => f.Enable.Value))
                return true;

            // Nested complex filters are checked recursively. A disabled inner complex filter
            // counts as inactive even if its children are enabled. An enabled outer filter holding
            // only a disabled filter and an enabled inner complex filter with one enabled filter
            // gives true.
            foreach (var inner in complexFilter.Filters.Where(x => x is ComplexFilter).Cast<ComplexFilter>())
            {
                if (IsEnabled(inner))
                    return true;
            }

            return false;
        }
    }
}
