using System;
using System.Collections.Generic;
using System.Linq;




namespace ZalneZa.Common.Extenders
{
    /// <summary>
    /// Extensions methods for arrays of different types.
    /// </summary>
    public static class ArrayExtender
    {
        /// <summary>
        /// Compares arrays element by element in order; with no comparer, the default equality
        /// comparer for T is used.
        /// </summary>
        public static bool ArraysEqual<T>(this T[] left, T[] right, IEqualityComparer<T> comparer = null)
        {
            // Covers two nulls and the same instance.
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (left == null || right == null)
            {
                return false;
            }

            // Checking the lengths first keeps right[i] in range below.
            if (left.Length != right.Length)
            {
                return false;
            }

            comparer = comparer ?? EqualityComparer<T>.Default;

            // Stops at the first element that differs.
            var areEqual = !left.Where((t, i) => !comparer.Equals(t, right[i])).Any();
            return areEqual;
        }

        /// <summary>
        /// The array, or null when it is null or has no elements.
        /// </summary>
        public static T[] NullIfEmpty<T>(this T[] array)
        {
            return array == null || array.Length == 0 ? null : array;
        }
    }
}
