using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace QuaneRaControls.Common
{
    /// <summary>
    /// Enum extensions.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// Check if enum <paramref name="e"/> contains any flag in the list.
        /// </summary>
        /// <param name="e">
        /// enum value to check.
        /// </param>
        /// <param name="list">
        /// flags list.
        /// </param>
        /// <returns>
        /// <b>true</b> if flag <paramref name="e"/> is contained in the list.
        /// </returns>
        public static bool HasAnyFlag(this Enum e, params Enum[] list)
        {
            // True if e has every bit of at least one flag in the list; an empty list gives false.
            return list.Any(e.HasFlag);
        }

        /// <summary>
        /// Compare enum <paramref name="e"/> with elements of the list.
        /// </summary>
        /// <param name="e">
        /// enum value to compare.
        /// </param>
        /// <param name="list">
        /// list of values.
        /// </param>
        /// <returns>
        /// <b>true</b> if <paramref name="e"/> is contained in the list.
        /// </returns>
        /// <exception cref="ArgumentException">
        /// <paramref name="e"/> and <paramref name="list"/> are not enum or not of the same type.
        /// </exception>
        public static bool IsAnyOf(this Enum e, params Enum[] list)
        {
            // An empty list returns false without any type check.
            bool result = false;
            
            Type thisType = e.GetType();
            foreach (Enum i in list)
            {
                // Every element checked before a match must be of the same enum type as e;
                // elements after the first match are not checked.
                if (!thisType.IsEquivalentTo(i.GetType()))
                {
                    throw new ArgumentException(String.Format("Enum types are not equivalent. {0} and {1}", thisType.Name, i.GetType().Name));
                }

                if (e.Equals(i))
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
    }
}
