using System;
using System.ComponentModel;
using System.Linq;

namespace ZalneZa.Common.Utils
{
    /// <summary>
    /// <para>
    /// Container class for <see cref="IEnumConverter{TEnum,TResult}"/> implementations.
    /// </para>
    /// </summary>
    public static class EnumToValueConverters
    {
        /// <summary>
        /// Uses the value of the <see cref="DescriptionAttribute"/> attribute applied to to the TEnum constant
        /// as the string value for the TEnum.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <see cref="Enum"/> constants without the <see cref="DescriptionAttribute"/> attribute
        /// are converted using the name of the constant.
        /// </para>
        /// </remarks>
        public class DescriptionAttributeToStringConverter<TEnum> : IEnumConverter<TEnum, string>
        {
            #region IEnumConverter<TEnum,string> Members

            public string Convert(TEnum value)
            {
                string enumName = value.ToString();
                // GetField needs the value to be a single named constant. A combined flags value
                // or an undefined number renders as "A, B" or as digits, GetField then returns
                // null, and this line throws NullReferenceException.
                DescriptionAttribute descriptionAttribute = typeof (TEnum).GetField(enumName).GetCustomAttributes(typeof (DescriptionAttribute), false).OfType<DescriptionAttribute>().SingleOrDefault();
                // Constants without a DescriptionAttribute fall back to EnumToString, which
                // subclasses override to change only that fallback text.
                return descriptionAttribute == null ? EnumToString(value) : descriptionAttribute.Description;
            }

            #endregion

            /// <summary>
            /// This is the fallback used only when no description exists. Descriptions themselves
            /// are never passed through it.
            /// </summary>
            protected virtual string EnumToString(TEnum enumValue)
            {
                return enumValue.ToString();
            }
        }


        /// <summary>
        /// Converts <see cref="Enum"/> value to corresponding <see cref="string"/> value; constants without description use their name in lowercase.
        /// </summary>
        /// <remarks>
        /// <para>
        /// This class uses <see cref="DescriptionAttribute"/> for converting <see cref="Enum"/> constant to <see cref="string"/> constant.
        /// It is strongly discouraged to use different <see cref="Enum"/> to the same <see cref="string"/> values if this class is used
        /// to cache the conversion from <see cref="Enum"/> to <see cref="string"/> values.
        /// </para>
        /// </remarks>
        public class DescriptionAttributeToLowerStringConverter<TEnum> : DescriptionAttributeToStringConverter<TEnum>
        {
            protected override string EnumToString(TEnum enumValue)
            {
                // Only the fallback name is lowercased, and a description is returned exactly as
                // written. ToLower uses the current culture.
                return base.EnumToString(enumValue).ToLower();
            }
        }
    }
}
