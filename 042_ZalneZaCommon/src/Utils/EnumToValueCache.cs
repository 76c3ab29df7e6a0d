using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// <para>This class provides a base class for cache implementations.
    /// </para>
    /// </summary>
    /// <typeparam name="TEnum"> Explicit Enum type, any other type is not acceptable</typeparam>
    /// <typeparam name="TValue">Result type of the conversion</typeparam>
    /// <typeparam name="TConverter">Custom type implementing <see cref="IEnumConverter{TEnum,TResult}"/> to provide conversion from <see cref="Enum"/> to TResult.</typeparam>
    public class EnumToValueCache<TEnum, TValue, TConverter> where TConverter : IEnumConverter<TEnum, TValue>, new()
    {
        #region Public methods

        /// <summary>
        /// Converts <see cref="Enum"/> value to its corresponding value.
        /// </summary>
        /// <param name="enumValue">Enum value to be converted to string.</param>
        public static TValue GetEnumConvertedValue(TEnum enumValue)
        {
            // Every lookup goes through the shared static strategy, so all callers using the same
            // closed generic type share one cache.
            return _cacheStrategy.GetValue(enumValue);
        }

        #endregion

        #region Private methods and members

        //! Cache strategy.
        private static IEnumCacheStrategy _cacheStrategy;

        //! Interface that all of the strategies must implement.
        private interface IEnumCacheStrategy
        {
            TValue GetValue(TEnum enumValue);
        }

        //! Cache strategy implementation of <see cref="IEnumCacheStrategy"/>. This will be used when the Enums have contiguous numbering starting at 0.
        private class ArrayEnumCacheStrategy : IEnumCacheStrategy
        {
            /// <summary>
            /// Constructs <see cref="ArrayEnumCacheStrategy"/> instance using given object array which is used as a cache.
            /// </summary>
            public ArrayEnumCacheStrategy(TValue[] arrayOfItems)
            {
                _arrayOfItems = arrayOfItems;
            }

            public static bool IsInBounds(TEnum enumValue, int upperBound)
            {
                // Unboxing to int succeeds only for int-backed enums. Other underlying types throw
                // InvalidCastException.
                int enumInt = (int) (object) enumValue;

                // upperBound is exclusive. With an upperBound of 3, the values 0, 1 and 2 are
                // accepted.
                return enumInt >= 0 && enumInt < upperBound;
            }

            #region IEnumCacheStrategy Members

            public TValue GetValue(TEnum enumValue)
            {
                int enumInt = (int) (object) enumValue;

                // The array index is the enum's numeric value, so a value outside the array throws
                // IndexOutOfRangeException.
                return _arrayOfItems[enumInt];
            }

            #endregion

            private TValue[] _arrayOfItems;
        }

        //! Cache strategy implementation of <see cref="IEnumCacheStrategy"/>. This will be used when the Enums have non-contiguous numbering starting at 0. For example Flags.
        private class DictionaryEnumCacheStrategy : IEnumCacheStrategy
        {
            /// <summary>
            /// Constructs <see cref="DictionaryEnumCacheStrategy"/> instance using given dictionary as a cache.
            /// </summary>
            public DictionaryEnumCacheStrategy(IDictionary<TEnum, TValue> dictionary)
            {
                _dictionaryOfItems = dictionary;
            }

            #region IEnumCacheStrategy Members

            public TValue GetValue(TEnum enumValue)
            {
                // A value missing from the dictionary throws KeyNotFoundException.
                return _dictionaryOfItems[enumValue];
            }

            #endregion

            private IDictionary<TEnum, TValue> _dictionaryOfItems;
        }

        #endregion
    }

    /// <summary>
    /// Gives the description, or the lowercased name when there is none.
    /// </summary>
    public class EnumToLowerStringCache<TEnum> : EnumToValueCache<TEnum, string, EnumToValueConverters.DescriptionAttributeToLowerStringConverter<TEnum>>
    {
    }

    /// <summary>
    /// Gives the description, or the constant name when there is none.
    /// </summary>
    public class EnumToStringCache<TEnum> : EnumToValueCache<TEnum, string, EnumToValueConverters.DescriptionAttributeToStringConverter<TEnum>>
    {
    }
}
