/*
 * Shows a TBoolean as text in the grid and offers exactly two values, true and false, in an
 * exclusive drop-down. The conversion both ways goes through TBoolean's explicit casts to and from
 * string, so the text shown and the text accepted are whatever those casts define. Any other
 * source or destination type goes to the base TypeConverter, which throws NotSupportedException
 * for types it cannot handle.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Shows a TBoolean value as its localized "true" or "false" text and offers the two as a
    /// drop-down.
    /// </summary>
    internal sealed class BooleanTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }

        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // New instances are built on each call, with true listed first.
            return new StandardValuesCollection(new TBoolean[] { new TBoolean(true), new TBoolean(false) });
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Parsing is done entirely by TBoolean's explicit cast from string; this converter
                // does no checking of its own.
                return (TBoolean)(string)value;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is TBoolean)
            {
                return (string)(TBoolean)value;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
