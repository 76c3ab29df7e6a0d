/*
 * Shows a TContentObjectState as text in the grid and limits the choice to four content states
 * through an exclusive drop-down. The conversion both ways relies on TContentObjectState's
 * explicit casts to and from string, so the shown text and the accepted text are defined there.
 * Anything else is handed to the base TypeConverter, which throws NotSupportedException for types
 * it cannot convert.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Shows a TContentObjectState as its localized text and offers the content states as a
    /// drop-down.
    /// </summary>
    internal sealed class ContentObjectStateTypeConverter : TypeConverter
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
            // Builds new wrappers on every call; the drop-down shows Valid, Invalid, Modified,
            // Unknown in that order.
            return new StandardValuesCollection(new ArrayList
            {
                new TContentObjectState(QuateTo.ObjectModel.ContentObjectState.Valid),
                new TContentObjectState(QuateTo.ObjectModel.ContentObjectState.Invalid),
                new TContentObjectState(QuateTo.ObjectModel.ContentObjectState.Modified),
                new TContentObjectState(QuateTo.ObjectModel.ContentObjectState.Unknown),
            });
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // Parsing text is left entirely to TContentObjectState's explicit cast from
                // string.
                return (TContentObjectState)(string)value;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is TContentObjectState)
            {
                // The grid's text comes from the wrapper's explicit cast to string, the
                // counterpart of the parsing in ConvertFrom.
                return (string)(TContentObjectState)value;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
