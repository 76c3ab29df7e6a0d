using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// Provides methods to retrieve information about enumeration types.
    /// </summary>
    public static class Enum<T> where T : struct // valitaan struct, koska ei ole enum rajoitetta lyhyt
    {
        /// <summary>
        /// Converts string value to enum corresponding to name of the constant. Case sentitive.
        /// </summary>
        /// <param name="name">Name of the enum constant.</param>
        /// <returns>Matching enum constant.</returns>
        /// <exception cref="System.ArgumentException">No matching constant is found.</exception>
        public static T Parse(string name)
        {
            return Parse(name, false);
        }


        /// <summary>
        /// Converts string value to enum corresponding to name of the constant.
        /// </summary>
        /// <param name="name">Name of the enum constant.</param>
        /// <param name="ignoreCase">Determines if arbitrary casing should be used when finding the matching constant or does it case to be exactly same.</param>
        /// <returns>Matching enum constant.</returns>
        /// <exception cref="System.ArgumentException">No matching constant is found.</exception>
        public static T Parse(string name, bool ignoreCase)
        {
            // Enum.Parse also accepts numeric text and comma-separated names. For example, "5"
            // parses even when no constant has the value 5, and "A, B" gives the combined value. A
            // null name throws ArgumentNullException.
            return (T) Enum.Parse(typeof (T), name, ignoreCase);
        }


        /// <summary>
        /// Converts string value to enum corresponding to name of the constant. Case sentitive.
        /// </summary>
        /// <param name="name">Name of the enum constant</param>
        /// <returns>Matching enum constant if one is found, otherwise null.</returns>
        public static T? TryParse(string name)
        {
            return TryParse(name, false);
        }


        /// <summary>
        /// Converts string value to enum corresponding to name of the constant.
        /// </summary>
        /// <param name="name">Name of the enum constant</param>
        /// <param name="ignoreCase">Determines if arbitrary casing should be used when checking the matching constant or does it case to be exactly same.</param>
        /// <returns>Matching enum constant if one is found, otherwise null.</returns>
        public static T? TryParse(string name, bool ignoreCase)
        {
            T value;
            // Null and empty names are rejected here, so they return null without the cost of a
            // thrown and caught exception.
            if (!String.IsNullOrEmpty(name) && TryParse(name, out value, ignoreCase))
            {
                return value;
            }

            return null;
        }


        /// <summary>
        /// Converts string value to enum corresponding to name of the constant.
        /// </summary>
        /// <param name="name">Name of the enum constant.</param>
        /// <param name="value">Out parameter including value of the parsed constant or default value of enum type if parsing failed.</param>
        /// <returns><code>True</code> if matching constant was found, otherwise <code>false</code>.</returns>
        public static bool TryParse(string name, out T value)
        {
            return TryParse(name, out value, false);
        }


        /// <summary>
        /// Converts string value to enum corresponding to name of the constant.
        /// </summary>
        /// <param name="name">Name of the enum constant.</param>
        /// <param name="value">Out parameter including value of the parsed constant or default value of enum type if parsing failed</param>
        /// <param name="ignoreCase">Determines if arbitrary casing should be used when checking the matching constant or does it case to be exactly same.</param>
        /// <returns><code>True</code> if matching constant was found, otherwise <code>false</code>.</returns>
        public static bool TryParse(string name, out T value, bool ignoreCase)
        {
            // ArgumentNullException derives from ArgumentException, so a null name is caught below
            // as well and yields false.
            try
            {
                value = Parse(name, ignoreCase);
                return true;
            }
            catch (ArgumentException)
            {
                // On failure, value is default(T), which is the zero value even if the enum has no
                // constant for zero.
                value = default(T);
                return false;
            }
            catch (OverflowException)
            {
                value = default(T);
                return false;
            }
        }


        /// <summary>
        /// Retrieves an array constant values of given enumeration type.
        /// </summary>
        /// <returns>Enumerable array of constant values</returns>
        public static IEnumerable<T> GetValues()
        {
            // Enum.GetValues returns the values sorted by their unsigned magnitude, not by
            // declaration order. Aliases (two names for one value) appear once per name.
            return Enum.GetValues(typeof (T)).Cast<T>();
        }


        /// <summary>
        /// Retrieves a dictioanry that maps underlying type values to its corresponding names. Those can then be used also with the class EnumToStringCache
        /// </summary>
        /// <returns>The mapping of underlying type values to its corresponding names.</returns>
        public static IDictionary<object, string> GetDictionary()
        {
            Dictionary<object, string> result = new Dictionary<object, string>();

            foreach (T tmp in GetValues())
            {
                // The key is boxed as the underlying type, not the enum. For example, a constant
                // with value 2 on an int-backed enum is stored under the int 2, so lookups must
                // use that type. If two names share one value, the second Add throws
                // ArgumentException.
                result.Add(Convert.ChangeType(tmp, Enum.GetUnderlyingType(typeof (T))), GetName(tmp));
            }

            return result;
        }

        /// <summary>
        /// Converts the value of constant to its equivalent string representation according to specified format.
        /// </summary>
        /// <param name="value">An enum constant.</param>
        /// <param name="format">Format string.</param>
        /// <returns>A string containing formatted value.</returns>
        /// <exception cref="System.FormatException">Format is invalid.</exception>
        public static string Format(T value, string format)
        {
            // Enum.Format throws FormatException for any format other than "G", "D", "X" or "F"
            // (either case).
            return Enum.Format(typeof (T), value, format);
        }


        /// <summary>
        /// Retrieves the name of the constant in an enumeration that has a specified value.
        /// </summary>
        /// <param name="value">An enum value.</param>
        /// <returns>Corresponding constant name of the given enum value. Can be none, if it is defined using flag attribute.</returns>
        /// <exception cref="System.ArgumentNullException">Value is null.</exception>
        /// <exception cref="System.ArgumentException">None of the number defined in the constant is supplied.</exception>
        public static string GetName(T value)
        {
            // This returns null when no constant has the given value, for example for a
            // combination of flags.
            return Enum.GetName(typeof (T), value);
        }


        /// <summary>
        /// Constant names of the enum set.
        /// </summary>
        /// <returns>An enumerable list of enum constant name.</returns>
        public static IEnumerable<string> GetNames()
        {
            return Enum.GetNames(typeof (T));
        }


        /// <summary>
        /// Retrieves underlying type of the current enumeration.
        /// </summary>
        /// <returns>Underlying type of the enumeration.</returns>
        public static Type GetUnderlyingType()
        {
            return Enum.GetUnderlyingType(typeof (T));
        }


        /// <summary>
        /// Check want value exists in an enumeration.
        /// </summary>
        /// <param name="value">Value to check.</param>
        /// <returns>True if constanst with the requested value exists, else false.</returns>
        /// <exception cref="System.ArgumentNullException">Value is null.</exception>
        /// <exception cref="System.ArgumentException">Value is null.</exception>
        public static bool IsDefined(T value)
        {
            // Enum.IsDefined checks only single named values, so a combination of flags returns
            // false unless it is itself declared.
            return Enum.IsDefined(typeof (T), value);
        }


        /// <summary>
        /// Converts given value into enum constant.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>Corresponding enum constant.</returns>
        /// <exception cref="System.ArgumentException">Current type is not an enumeration.</exception>
        public static T ToObject(object value)
        {
            // Enum.ToObject accepts a boxed integral or enum value and does not check that the
            // result is a defined constant.
            return (T) Enum.ToObject(typeof (T), value);
        }

        /// <summary>
        /// Converts given value into enum constant.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>Corresponding enum constant.</returns>
        /// <exception cref="System.ArgumentException">Current type is not an enumeration.</exception>
        public static T ToObject(byte value)
        {
            // The typed overloads let integral arguments be passed without the caller boxing them.
            // Like the object overload, none of them checks that the result is defined.
            return (T) Enum.ToObject(typeof (T), value);
        }


        /// <summary>
        /// Converts given value into enum constant.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>Corresponding enum constant.</returns>
        /// <exception cref="System.ArgumentException">Current type is not an enumeration.</exception>
        public static T ToObject(sbyte value)
        {
            return (T) Enum.ToObject(typeof (T), value);
        }


        /// <summary>
        /// Converts given value into enum constant.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>Corresponding enum constant.</returns>
        /// <exception cref="System.ArgumentException">Current type is not an enumeration.</exception>
        public static T ToObject(int value)
        {
            return (T) Enum.ToObject(typeof (T), value);
        }


        /// <summary>
        /// Converts given value into enum constant.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>Corresponding enum constant.</returns>
        /// <exception cref="System.ArgumentException">Current type is not an enumeration.</exception>
        public static T ToObject(uint value)
        {
            return (T) Enum.ToObject(typeof (T), value);
        }


        /// <summary>
        /// Converts given value into enum constant.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>Corresponding enum constant.</returns>
        /// <exception cref="System.ArgumentException">Current type is not an enumeration.</exception>
        public static T ToObject(long value)
        {
            return (T) Enum.ToObject(typeof (T), value);
        }


        /// <summary>
        /// Converts given value into enum constant.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>Corresponding enum constant.</returns>
        /// <exception cref="System.ArgumentException">Current type is not an enumeration.</exception>
        public static T ToObject(ulong value)
        {
            return (T) Enum.ToObject(typeof (T), value);
        }


        /// <summary>
        /// Converts given value into enum constant.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>Corresponding enum constant.</returns>
        /// <exception cref="System.ArgumentException">Current type is not an enumeration.</exception>
        public static T ToObject(short value)
        {
            return (T) Enum.ToObject(typeof (T), value);
        }


        /// <summary>
        /// Converts given value into enum constant.
        /// </summary>
        /// <param name="value">Value to be converted</param>
        /// <returns>Corresponding enum constant.</returns>
        /// <exception cref="System.ArgumentException">Current type is not an enumeration.</exception>
        public static T ToObject(ushort value)
        {
            return (T) Enum.ToObject(typeof (T), value);
        }
    }
}
