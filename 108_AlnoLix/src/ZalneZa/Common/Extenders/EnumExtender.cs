using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Extenders
{
    public static class EnumExtender
    {
        /// <summary>
        /// Checks whether the enumerations is contained in the set of another enumerations
        /// </summary>
        /// <param name="enu">Enumeration to be checked</param>
        /// <param name="values">Enumeration collection for comparing</param>
        /// <remarks>All enumerations must be of the same type</remarks>
        public static bool IsAnyOf(this Enum enu, params Enum[] values)
        {
            var result = false;

            if (values != null && values.Length > 0 && values[0].GetType() == enu.GetType())
            {
                result = values.Any(enu.Equals);
            }

            return result;
        }

        /// <summary>
        /// Has the enumeration every bit of at least one of the given flags?
        /// </summary>
        public static bool HasAnyFlag(this Enum enu, params Enum[] flags)
        {
            return flags.Any(enu.HasFlag);
        }

        /// <summary>
        /// Is the type an enumeration? When it is not, throws if <paramref name="throwIfNot"/> is set.
        /// </summary>
        public static bool EnsureEnumType<TEnu>(bool throwIfNot) where TEnu : struct
        {
            var isEnum = typeof(TEnu).IsEnum;
            if (!isEnum && throwIfNot)
            {
                throw new Exception(string.Format("Type is not enumeration: {0}", typeof(TEnu).Name));
            }
            return isEnum;
        }

        /// <summary>
        /// The struct constraint cannot require an enum, so this is checked at run time. Names come
        /// in declaration order, and names of aliased values are included.
        /// </summary>
        public static string ToCommaSeparatedList<TEnu>() where TEnu : struct
        {
            if (!typeof (TEnu).IsEnum)
            {
                throw new Exception(string.Format("Type is not enumeration: {0}", typeof(TEnu).Name));
            }

            var items = Enum.GetNames(typeof(TEnu));
            var result = items.ToCommaSeparatedList();
            return result;
        }

        /// <summary>
        /// Each element is formatted with ToString, so a null element throws.
        /// </summary>
        public static string ToCommaSeparatedList<T>(this IEnumerable<T> enu)
        {
            var result = enu.Select(e => e.ToString()).ToCommaSeparatedList();
            return result;
        }
    }
}
