using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace EltaNor.ObjectProperties.Common.TypeConverters
{
    /// <summary>
    /// type converter for enum properties with localized value names (displayed on property grid)
    /// </summary>
    public class EnumTypeConverter : EnumConverter
    {
        private readonly Type _enumType;
        private readonly Dictionary<string, string> _nameToLocalizedName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">The enum type</param>
        public EnumTypeConverter(Type type) : base(type)
        {
            _enumType = type;

            _nameToLocalizedName = new Dictionary<string, string>();
            // Each enum name is mapped to a resource string keyed "EnumType_Name", falling back to
            // the plain name when no resource exists.
            foreach(string name in Enum.GetNames(_enumType))
            {
                _nameToLocalizedName.Add(name, Resources.Strings.ResourceManager.GetString(
                    string.Format("{0}_{1}", _enumType.Name, name))
                    ?? name);
            }
        }

        /// <summary>
        /// checks, that this object has a standard set of values that the object can be converted to.
        /// </summary>
        /// <param name="context">
        /// context is essentailly the property that uses this converter.
        /// </param>
        /// <returns>true is values is exist</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// return a standard collection of property's val.
        /// </summary>
        /// <param name="context">
        /// context is essentailly the property that uses this converter.
        /// </param>
        /// <returns>names of enumtype value</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Values follow the dictionary's order, which for these adds matches the GetNames
            // order.
            return new StandardValuesCollection(_nameToLocalizedName.Values);
        }
        /// <summary>
        /// converts a value to the type of this converter
        /// </summary>
        /// <param name="value">old value of Enum</param>
        /// <param name="context">property that uses this converter</param>
        /// <param name="culture">current Culture</param>
        /// <returns>Key of cooresponding value</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Matched by exact, culture-sensitive compare on the localized text; if two names
                // share a label, the first one wins.
                foreach (KeyValuePair<string, string> pair in _nameToLocalizedName)
                {
                    if (pair.Value.CompareTo(value) == 0)
                        return Enum.Parse(_enumType, pair.Key);
                }
            }
            // Text with no localized match goes to the base enum parser, so plain enum names still
            // work.
            return base.ConvertFrom(context, culture, value);
        }
        /// <summary>
        /// converts the given value to the type of this converter.
        /// </summary>
        /// <param name="value">The localized string of Enum property</param>
        /// <param name="context">property that uses this converter</param>
        /// <param name="culture">Current culture</param>
        /// <param name="destinationType">the type to convert the value to</param>
        /// <returns> the converted value</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value is Enum)
                {
                    // Throws for an enum value that has no single declared name, such as combined
                    // flags.
                    return _nameToLocalizedName[value.ToString()];
                }
                if (value is string)
                {
                    // Unknown names are returned as they are.
                    return _nameToLocalizedName.ContainsKey((string) value)
                               ? _nameToLocalizedName[(string) value]
                               : value;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
